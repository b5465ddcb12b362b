// Stand-in for Parse.ParseFile (Parse SDK): a named file on the server, known by its name and address; no upload.
using System;

namespace Parse
{
    public class ParseFile
    {
        public ParseFile(string name, Uri url)
        {
            Name = name;
            Url = url;
        }

        public string Name { get; private set; }

        public Uri Url { get; private set; }
    }
}
