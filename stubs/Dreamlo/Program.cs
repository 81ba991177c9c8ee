// Runs the dreamlo replacement until standard input ends: dotnet run --project stubs/Dreamlo -- PORT PRIVATE PUBLIC
using System;
using Dreamlo;

if (args.Length < 3)
{
	Console.Error.WriteLine("usage: Dreamlo PORT PRIVATE_CODE PUBLIC_CODE");
	return 2;
}
using var server = new DreamloServer(args[1], args[2]).Start(int.Parse(args[0]));
Console.WriteLine("dreamlo replacement at " + server.BaseUrl);
while (Console.ReadLine() != null) { }
return 0;
