using System.Data;

namespace JCXT.DAL
{
    /// <summary>
    /// 用户
    /// </summary>
    public class User
    {
        public static DataSet GetUserInfoByName(string name)
        {
            return DbHelper.Query("select * from Users where User_Name=@User_Name", "User_Name", name);
        }

        public static DataSet GetUserInfoByID(string id)
        {
            return DbHelper.Query("select * from Users where ID=@ID", "ID", id);
        }
    }
}
