/*
 * Error body with a status code and a message, both kept as strings.
 */
using UnityEngine;

[System.Serializable]
public class AuthenticateUserError
{
    public string StatusCode;
    public string Message;
}
