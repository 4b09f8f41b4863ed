/*
 * Counts a vehicle's AJ rows whose cljg is NULL or empty, matched by plate type and plate number.
 */
using System;

namespace JCXT.DAL
{
    public class DalPrintPre
    {
        //车辆未处理的违章数
        public int IsWGWF(string hpzl, string hphm)
        {
            return Convert.ToInt32(DbHelper.Query("select count(*) from AJ where hpzl=@hpzl and hphm=@hphm and coalesce(cljg, '') = ''", "hpzl", hpzl, "hphm", hphm).Tables[0].Rows[0][0]);
        }
    }
}
