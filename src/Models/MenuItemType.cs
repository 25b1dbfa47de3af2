/*
 * Lists the menu entries, with None as the default zero value.
 */
namespace TelneNo.Models
{
    public enum MenuItemType
    {
        None,
        Leagues,
        StandingsTabPage,
        AddUser,
        AddPlayer,
        ApprovePlayer,
        Signout
    }
}
