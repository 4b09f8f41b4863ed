/*
 * Reads Users rows (select *) by name or by ID, and derives PBKDF2 password values stored as a
 * base64 salt, a colon and the base64 of a 20-byte key.
 */
using System;
using System.Data;
using System.Security.Cryptography;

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

        //Users.Password 存 "盐:散列"（PBKDF2）；stored 为 null 时取随机盐，否则取 stored 的盐
        public static string HashPassword(string password, string stored)
        {
            // When stored is null, a fresh 16-byte salt is drawn for a new password. Otherwise the
            // salt before ':' is reused, so the same password reproduces stored exactly. Both
            // paths use 10000 iterations.
            Rfc2898DeriveBytes kdf = stored == null ? new Rfc2898DeriveBytes(password, 16, 10000) : new Rfc2898DeriveBytes(password, Convert.FromBase64String(stored.Split(':')[0]), 10000);
            return Convert.ToBase64String(kdf.Salt) + ":" + Convert.ToBase64String(kdf.GetBytes(20));
        }
    }
}
