namespace ZoomLa.Common
{
    public class function
    {
        public static bool IsNumeric(string s) { return int.TryParse(s, out _); }
    }
    public class DataConverter
    {
        public static int CLng(object o)
        {
            int.TryParse(o + "", out int n);
            return n;
        }
    }
}
