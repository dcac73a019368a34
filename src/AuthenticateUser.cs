/*
 * Login result read by JsonUtility: company, user, privilege list and the Parameters settings
 * block, plus flat account fields.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AuthenticateUser
{
    public Company Company;
    public User User;
    public string Agency;
    public List<PrivilegeAction> PrivilegeActionList;
    public string role;
    public int id;
    public string name;
    public string password;
    public Parameters Parameters;
    public int soft_days;
}
