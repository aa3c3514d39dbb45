// The launcher of the Android stand-in's text-screen host, in place of the device's launcher:
// starts the activity marked MainLauncher (or the one named on the command line) with the data
// folder launcher-data, shows its screen and reads the commands tap, type, back and quit.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using AndroidStandIn;

var app = typeof(GearManagerforMHW.MainActivity).Assembly;
var activity = args.Length > 0
    ? app.GetType(args[0], true)
    : app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
var host = new Host(activity, Path.GetFullPath("launcher-data"));
Console.Write(host.Screen());
string command;
while (!host.Finished && (command = Console.ReadLine()) != null && command.Trim() != "quit")
{
    if (command.Trim().Length > 0) Console.Write(host.Run(command));
}
