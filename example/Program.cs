// Stands in for Windows Installer: calls the custom action as an uninstall would, with no
// Session (the action does not use it), and prints the ActionResult.
namespace CA2
{
    public class Program
    {
        public static void Main()
        {
            System.Console.WriteLine(CustomActions.CustomAction1(null));
        }
    }
}
