using System.IO;
using Xunit;

// The engine's state is static: one host, one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new run of the host, driven with the lines a player types.
/// </summary>
public abstract class HostTest
{
	protected readonly Host host = new Host();

	protected string Run(params string[] lines)
	{
		StringWriter output = new StringWriter();
		host.Run(new StringReader(string.Join("\n", lines)), output);
		return output.ToString();
	}
}
