using System.Text;

namespace CommonNew
{
    /// <summary>
    /// A shared builder: AppendFormat clears it, formats into it and returns it.
    /// </summary>
    public static class StrBuilder
    {
        private static readonly StringBuilder builder = new StringBuilder();

        public static StringBuilder AppendFormat(string format, params object[] args)
        {
            builder.Length = 0;
            builder.AppendFormat(format, args);
            return builder;
        }
    }
}
