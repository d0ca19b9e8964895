/*
 * Holds the id, name and level of a user entering.
 */
using UnityEngine;

public class UserComeinVO
{
    public string userId;
    public string userName;
    public int level;
}
