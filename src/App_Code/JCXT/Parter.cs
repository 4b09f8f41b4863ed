/*
 * Reads organization data: the Res_Code rows granted to a Par_Code, and a Parter's FatherID. The
 * FatherID is "" when no row matches or the column is NULL.
 */
using System.Data;

namespace JCXT.DAL
{
    /// <summary>
    /// 机构与权限
    /// </summary>
    public class Parter
    {
        //机构的权限
        public static DataSet GetPopedomInfoByPar_Code(string par_code)
        {
            return DbHelper.Query("select Res_Code from Popedom where Par_Code=@Par_Code", "Par_Code", par_code);
        }

        //上级机构ID，无则为 ""
        public static string GetParterFatherID(string id)
        {
            DataSet ds = DbHelper.Query("select FatherID from Parter where ID=@ID", "ID", id);
            if (ds.Tables[0].Rows.Count == 0)
            {
                return "";
            }
            return validate.ValidateValue(ds.Tables[0].Rows[0]["FatherID"]);
        }
    }
}
