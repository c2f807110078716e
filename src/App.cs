/*
 * Keeps a shared list of forms and prints debug lines to the console as tag, space, message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Obsalin
{
    public static class App
    {
        public static List<Form> TranslateForms = new List<Form>();

        public static void Debug(string message, string tag = "")
        {
            Console.WriteLine(tag + " " + message);
        }
    }
}
