// Temporary: HHConverters.HandConverter is written in part 003 (branch p003). This placeholder lets
// part 006 build until that lands; it is deleted when p003 is merged.
namespace HHConverters
{
    internal static class HandConverter
    {
        public static object Convert(string rawHH)
        {
            throw new System.NotImplementedException("HHConverters.HandConverter comes with part 003");
        }
    }
}
