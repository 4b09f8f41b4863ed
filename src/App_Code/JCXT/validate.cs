/*
 * Turns a database or XML value into text, with null and DBNull both becoming the empty string.
 */
using System;

namespace JCXT.DAL
{
    public class validate
    {
        //null 或 DBNull 为 ""
        public static string ValidateValue(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return "";
            }
            return value.ToString();
        }
    }
}
