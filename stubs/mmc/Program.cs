// Stands in for MMC (the Microsoft Management Console), which loads the console's snap-in, as a short example:
// it creates the snap-in and initializes it as MMC does, connects to the server named in its setting as a user
// does on the start page, and walks the scope tree, printing each node with the view model that it holds. It
// creates no view: the views are WPF, which does not run under Mono.
using System;
using System.Configuration;
using System.Linq;
using System.Reflection;
using Enterprise.Ui.Mmc.Presentation;
using Microsoft.ManagementConsole;

namespace MmcExample
{
    internal static class Program
    {
        private static void Main()
        {
            var snapIn = new RenviliaSnapIn();
            typeof(SnapIn).GetMethod("OnInitialize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(snapIn, null);

            // The snap-in connects again, on its own, to the servers that a user who holds one of the product's
            // roles had connected to.
            string server = ConfigurationManager.AppSettings["Server"];
            if (!snapIn.ServerConnectionManager.ConnectedServers.Contains(server))
            {
                snapIn.ServerConnectionManager.AddConnection(server);
            }

            Print(snapIn.RootNode, 0);
        }

        private static void Print(ScopeNode node, int depth)
        {
            Console.WriteLine(new string(' ', 2 * depth) + node.DisplayName + (node.Tag == null ? string.Empty : ": " + node.Tag.GetType().Name));
            foreach (ScopeNode child in node.Children)
            {
                Print(child, depth + 1);
            }
        }
    }
}
