// The start: opens Splash, then plays the player's part from the commands on standard input.
Host.Start();
string line;
while ((line = Console.ReadLine()) != null) Host.Do(line);
