// The phone stand-in's start: boots the app in the data folder PHONE_DATA_DIR (phone-data by
// default), draws the screen, then takes one command a line from standard input (README.md).
using System;
using ZalbeVel.Phone;

var phone = Phone.Boot(Environment.GetEnvironmentVariable("PHONE_DATA_DIR") ?? "phone-data");
Console.Write(phone.Screen());
string line;
while (!phone.Closed && (line = Console.ReadLine()) != null)
{
    if (line.Trim() == "quit")
        break;
    if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
        continue;
    Console.WriteLine("> " + line.Trim());
    try
    {
        phone.Do(line);
    }
    catch (Exception e) when (e is ArgumentException || e is FormatException)
    {
        Console.WriteLine("?? " + e.Message);
    }
    if (!phone.Closed)
        Console.Write(phone.Screen());
}
