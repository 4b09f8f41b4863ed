/*
 * A custom IIdentity that is filled once, in the constructor, from the first user row that
 * User.GetUserInfoByName returns for the given name, with each column passed through
 * validate.ValidateValue. When no row matches, every field stays null. Name and User_Code have no
 * setters, so only that lookup sets them; the other values can be overwritten afterwards.
 */
using System.Data;
using System.Web;
using System.Security.Principal;
using JCXT.DAL;
/// <summary>
/// MyIdentity 的摘要说明
/// </summary>
public class MyIdentity : IIdentity
{
    private string id;
    private string user_name;
    private string par_Code;
    private string typeid;
    private string user_code;
    private string fatherid;

    //警员身份证件类型编号
    private string _MJ;
    public string MJ
    {
        get
        {
            return _MJ;
        }
        set
        {
            _MJ = value;
        }
    }
    /// <summary>
    /// 上级单位编码
    /// </summary>
    public string Fatherid
    {
        get { return fatherid; }
        set { fatherid = value; }
    }
    /// <summary>
    /// 用户ID
    /// </summary>
    public string ID
    {
        get { return id; }
        set { id = value; }
    }

    /// <summary>
    /// 用户名
    /// </summary>
    public string Name
    {
        get
        {
            return user_name;
        }
    }
    /// <summary>
    /// 用户部门/机构代码
    /// </summary>
    public string Par_Code
    {
        get { return par_Code; }
        set { par_Code = value; }
    }
    public string TypeId
    {
        get
        {
            return typeid;
        }
        set { typeid = value; }
    }

    public string User_Code
    {
        get
        {
            return user_code;
        }
    }

    public string AuthenticationType
    {
        // This always reports the same fixed text, and the setter discards any assigned value.
        get { return "Custom Authentication"; }
        set { }
    }

    public bool IsAuthenticated
    {
        // This is true for every instance, including one whose lookup found no user, so it cannot
        // detect an unknown name.
        get { return true; }
    }

    public MyIdentity(string currentUserName)
    {
        DataSet users = User.GetUserInfoByName(currentUserName);
        // Only the first row is read if several rows match.
        if (users.Tables[0].Rows.Count > 0)
        {
            DataRow user = users.Tables[0].Rows[0];

            id = validate.ValidateValue(user["ID"]);
            user_name = validate.ValidateValue(user["User_Name"]);
            par_Code = validate.ValidateValue(user["Par_Code"]);
            typeid = validate.ValidateValue(user["typeid"]);
            user_code = validate.ValidateValue(user["user_code"]);
            fatherid = validate.ValidateValue(user["fatherid"]);

            this._MJ = validate.ValidateValue(user["MJ"]);
        }
    }
}
