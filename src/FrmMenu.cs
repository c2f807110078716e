/*
 * Prints an account and its total to the console, tagged FrmMenu.
 */
namespace Obsalin
{
    public static class FrmMenu
    {
        public static void AddLog(string account, string total)
        {
            App.Debug($"{account}: {total}", nameof(FrmMenu));
        }
    }
}
