// Stand-in for a Windows Phone 8 device: starts DradaRia, then takes the phone's commands, one a line, from
// standard input, and prints the screen after each.
var phone = new Microsoft.Phone.Emulator(() => new DradaRia.App());
Console.WriteLine(phone.Start());
for (string line; (line = Console.ReadLine()) != null;)
    Console.WriteLine(phone.Run(line));
