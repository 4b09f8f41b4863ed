/*
 * A custom IPrincipal built from a user name. The constructor creates a MyIdentity and loads the
 * Res_Code values granted to its Par_Code as permissions. It then splits the user's
 * "Par_Code|ParterID" string into a role and a ParterID, and looks up the parent ID of that
 * ParterID. All lookups happen once, at construction, and IsInRole and HasPermission only compare
 * against the stored values.
 */
using System;
using System.Collections;
using System.Data;
using System.Security.Principal;
using JCXT.DAL;

/// <summary>
/// MyPrincipal 的摘要说明
/// </summary>
public class MyPrincipal : IPrincipal
{

    protected IIdentity identity;
    private ArrayList permissionList;
    private string role;


    public string Role
    {
        get { return role; }
    }

    public ArrayList Permissions
    {
        get { return permissionList; }
    }
    public IIdentity Identity
    {

        get { return identity; }
        set { identity = value; }
    }
    private string _ParterID;
    public string ParterID
    {
        get
        {
            return _ParterID;
        }
    }
    private string _FatherID;
    public string FatherID
    {
        get
        {
            return _FatherID;
        }
    }
    public MyPrincipal(string userName)
    {
        identity = new MyIdentity(userName);

        permissionList = getuserpremissions(((MyIdentity)identity).Par_Code);
        string userRole = GetUserRole(((MyIdentity)identity).ID);
        // For example, "A|7" sets role to "A" and ParterID to "7".
        string[] roleParts = userRole.Split('|');
        role = roleParts[0];
        _ParterID = roleParts[1];
        // The parent lookup receives the ParterID part, not the Par_Code, despite the parameter
        // name.
        _FatherID = GetUserFaterParterFatherID(roleParts[1]);
    }
    /// <summary>
    /// 是否该角色
    /// </summary>
    /// <param name="inrole"></param>
    /// <returns></returns>
    public bool IsInRole(string inrole)
    {
        bool role1 = true;
        // This is an exact, case-sensitive ordinal match against the single stored role.
        if (inrole != role)
        {
            role1 = false;
        }
        return role1;

    }

    //身份权限判断
    public bool HasPermission(string permission)
    {
        // ArrayList.Contains uses Equals, so the match is exact and case-sensitive.
        return permissionList.Contains(permission);       
    }

    //获取权限
    public ArrayList getuserpremissions(string par_code)
    {
        ArrayList arr=new  ArrayList ();
DataSet ds= JCXT.DAL.Parter.GetPopedomInfoByPar_Code(par_code);
foreach (DataRow r in ds.Tables[0].Rows)
        {
            arr.Add(r["Res_Code"].ToString());
        }
return arr;
    }
    //根据用户id获取角色的Par_Code
    public string GetUserRole(string userid)
    {
        string role = string.Empty;
        DataSet ds = User.GetUserInfoByID(userid);
        if (ds.Tables[0].Rows.Count > 0)
        {
            DataRow dr = ds.Tables[0].Rows[0];
            // This builds "Par_Code|ParterID"; when no row is found, the empty string is returned.
            role = validate.ValidateValue(dr["Par_Code"]) + "|" + validate.ValidateValue(dr["ParterID"]);
        }
        return role;
    }
    /// <summary>
    /// 通过机构ID取得机构上级的机构ID
    /// </summary>
    /// <param name="par_code"></param>
    /// <returns></returns>
    public string GetUserFaterParterFatherID(string par_code)
    { 
      return  Parter.GetParterFatherID(par_code);
    }
}
