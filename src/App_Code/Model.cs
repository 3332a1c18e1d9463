/*
 * Plain field holders that the data-access classes fill and read.
 */
namespace ZoomLa.Model
{
    public class M_Comment
    {
        public string Contents;
    }
    public class M_MisInfo
    {
        public int ID;
        public string IsWarn;
    }
}
