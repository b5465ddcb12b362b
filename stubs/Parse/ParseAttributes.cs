// Stand-in for the Parse SDK's ParseClassNameAttribute and ParseFieldNameAttribute: name the server class of a subclass and the column behind a property.
using System;

namespace Parse
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ParseClassNameAttribute : Attribute
    {
        public ParseClassNameAttribute(string className)
        {
            ClassName = className;
        }

        public string ClassName { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ParseFieldNameAttribute : Attribute
    {
        public ParseFieldNameAttribute(string fieldName)
        {
            FieldName = fieldName;
        }

        public string FieldName { get; private set; }
    }
}
