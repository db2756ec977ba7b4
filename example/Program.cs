// The host's part: builds the scenes in code, starts in Menu and runs frames on typed commands.
using System;

Scenes.Register();
Commands.Start();
string line;
while ((line = Console.ReadLine()) != null)
{
    try
    {
        Commands.Run(line);
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + e.Message);
    }
}
