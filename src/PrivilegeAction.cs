/*
 * One entry of AuthenticateUser.PrivilegeActionList, holding an id, a name, a note and a priority
 * number.
 */
using UnityEngine;

[System.Serializable]
public class PrivilegeAction
{
    public int id;
    public string name;
    public string note;
    public int priority;
}
