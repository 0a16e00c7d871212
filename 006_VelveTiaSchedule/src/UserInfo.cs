/*
 * Groups one user's name, group, card, email, password and login ID as string fields.
 */
namespace VelveTia.Schedule {
public struct UserInfo {
    public string userName;
    public string fullName;
    public string groupName;
    public string cardID;
    public string emailAddr;
    public string password;
    public string MFPLoginID;
}}
