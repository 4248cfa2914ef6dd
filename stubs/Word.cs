// Stand-in for Word's interop (Microsoft.Office.Interop.Word), which needs Word and COM: a document
// held as text, spelling checked for real by Hunspell with Debian's en_US dictionary. CheckSpelling
// does what a user does who presses Change for every error: each rejected word becomes its first
// suggestion.
using System.Linq;
using System.Text.RegularExpressions;
using WeCantSpell.Hunspell;

namespace Microsoft.Office.Interop.Word
{
    public class Application
    {
        public Application()
        {
            Documents = new Documents();
        }

        public bool Visible { get; set; }

        public Documents Documents { get; private set; }

        /// <summary>
        /// Quit does nothing in this stub and ignores its arguments, while Word's Quit closes the
        /// Word application.
        /// </summary>
        public void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument)
        {
        }
    }

    public class Documents
    {
        /// <summary>
        /// Add ignores every argument here and gives an empty document, while Word's opens a new
        /// document from the given template.
        /// </summary>
        public _Document Add(ref object template, ref object newTemplate, ref object documentType, ref object visible)
        {
            return new _Document();
        }
    }

    /// <summary>
    /// Like Word's, the document's text always ends in one paragraph mark.
    /// </summary>
    public class _Document
    {
        private static readonly Regex WordPattern = new Regex(@"\p{L}+('\p{L}+)*");
        private static WordList _dictionary;

        internal string Text = "\r";

        public Characters Characters
        {
            get { return new Characters(Text.Length); }
        }

        public Words Words
        {
            get
            {
                Match first = WordPattern.Match(Text);
                return new Words(new Range(this, first.Index, first.Index + first.Length));
            }
        }

        public ProofreadingErrors SpellingErrors
        {
            get { return new ProofreadingErrors(WordPattern.Matches(Text).Cast<Match>().Count(m => !Dictionary.Check(m.Value))); }
        }

        private static WordList Dictionary
        {
            get { return _dictionary ?? (_dictionary = WordList.CreateFromFiles("/usr/share/hunspell/en_US.dic")); }
        }

        public Range Range(ref object start, ref object end)
        {
            return new Range(this, (int)start, (int)end);
        }

        /// <summary>
        /// Every argument is ignored here, custom dictionaries included, and no dialog is shown,
        /// unlike Word, which opens its spelling dialog.
        /// </summary>
        public void CheckSpelling(ref object customDictionary, ref object ignoreUppercase, ref object alwaysSuggest,
            ref object customDictionary2, ref object customDictionary3, ref object customDictionary4,
            ref object customDictionary5, ref object customDictionary6, ref object customDictionary7,
            ref object customDictionary8, ref object customDictionary9, ref object customDictionary10)
        {
            Text = WordPattern.Replace(Text, m => Dictionary.Check(m.Value) ? m.Value : Dictionary.Suggest(m.Value).DefaultIfEmpty(m.Value).First());
        }
    }

    public class Range
    {
        private readonly _Document _document;
        private readonly int _start;
        private readonly int _end;

        internal Range(_Document document, int start, int end)
        {
            _document = document;
            _start = start;
            _end = end;
        }

        public string Text
        {
            get { return _document.Text.Substring(_start, _end - _start); }
            set { _document.Text = _document.Text.Remove(_start, _end - _start).Insert(_start, value); }
        }

        public void InsertBefore(string text)
        {
            _document.Text = _document.Text.Insert(_start, text);
        }
    }

    public class Words
    {
        internal Words(Range first)
        {
            First = first;
        }

        public Range First { get; private set; }
    }

    public class Characters
    {
        internal Characters(int count)
        {
            Count = count;
        }

        public int Count { get; private set; }
    }

    public class ProofreadingErrors
    {
        internal ProofreadingErrors(int count)
        {
            Count = count;
        }

        public int Count { get; private set; }
    }
}
