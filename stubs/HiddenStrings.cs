// Stand-in for the program's hidden-string tables (StringTable, Messages, LiteralTable, TextLookup).
// Their data is not in the source and is not decoded: every accessor returns "#" + the id it was asked for.

public class StringTable
{
    protected StringTable() { }

    public static string Get(int id) => "#" + id;

    public static string GetString(int id) => Get(id);

    public static string YRbBRh3si7(int id) => Get(id);

    public static string jJvQsjMKLXY(int id) => Get(id);
}

namespace SwhgXoAbe4fFDBcub5V
{
    public class StringTable : global::StringTable { }
}

namespace LocalText
{
    public class StringTable : global::StringTable { }
}

namespace TextResources
{
    public class StringTable : global::StringTable { }
}

namespace ResourceStrings
{
    public static class Messages
    {
        public static string GetString(int id) => global::StringTable.Get(id);
    }

    public static class LiteralTable
    {
        public static string x2NLNKFqDj(int id) => global::StringTable.Get(id);
    }
}

namespace Resources2
{
    public static class TextLookup
    {
        public static string Get(int id) => global::StringTable.Get(id);
    }
}
