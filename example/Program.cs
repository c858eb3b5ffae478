/*
 * Feeds console lines to a Host and prints each reply until quit.
 */
using System;
using UnityEngine;

var host = new Host();
Console.Write(host.Run(""));
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    Console.Write(host.Run(line));
}
