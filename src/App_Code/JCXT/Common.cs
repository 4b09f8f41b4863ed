/*
 * Converts plate fields for the police interface: a plate number is trimmed and upper-cased, and a
 * plate type is left-padded to two digits.
 */
namespace JCXT.JugeCode
{
    /// <summary>
    /// 公安接口的代码转换
    /// </summary>
    public class Common
    {
        //公安的号牌号码不带省份简称，大写：川A12345 → A12345
        public static string GetGongAnHphm(string hphm)
        {
            hphm = hphm.Trim().ToUpper();
            // Only one leading character above 127 is removed, so "川A12345" gives "A12345" and
            // "A12345" stays as it is.
            if (hphm.Length > 0 && hphm[0] > 127)
            {
                hphm = hphm.Substring(1);
            }
            return hphm;
        }

        //两位号牌种类代码：2 → 02
        public static string GetGongAnHpzl(string hpzl)
        {
            return hpzl.Trim().PadLeft(2, '0');
        }
    }
}
