using System;
using System.IO;
using Xunit;

public class HostTests : GameTest
{
	public HostTests() : base(false) {}

	[Fact]
	public void PlayerAcceptsThePolicyAndReachesTheMenu()
	{
		string old = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS"), file = Path.GetTempFileName();
		TextReader stdin = Console.In;
		TextWriter stdout = Console.Out;
		var output = new StringWriter();
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", file);
		try
		{
			Console.SetIn(new StringReader("tap AcceptButton\nwait 3\nscreen\n"));
			Console.SetOut(output);
			Program.Main(new string[0]);
		}
		finally
		{
			Console.SetIn(stdin);
			Console.SetOut(stdout);
			Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", old);
			File.Delete(file);
		}
		string[] screens = output.ToString().Split("> ");
		Assert.StartsWith("== Loader", screens[0]);
		Assert.Contains("touch: AcceptButton", screens[0]);
		Assert.Contains("== Menu", screens[^1]);
		Assert.Contains("touch: PlayButton", screens[^1]);
	}
}
