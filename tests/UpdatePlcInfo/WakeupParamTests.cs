/*
 * Checks the argument parser. Each malformed command line listed must come out invalid with an
 * ErrorArg holding the given text, and valid ones must set the matching mode flags and values.
 */
using UpdatePlcInfo;
using Xunit;

namespace Tests.UpdatePlcInfo
{
	public class WakeupParamTests
	{
		[Fact]
		public void EachArgumentErrorIsReported()
		{
			// Options match without regard to case, so -c then -C counts as a repeat. An option
			// after -f is taken as unknown rather than as the list name.
			var cases = new[]
			{
				(new string[0], "Usage: UpdatePlcInfo"),
				(new[] { "P", "-f", "a", "-f", "b" }, "-f is given more than once"),
				(new[] { "P", "D", "-c", "-C" }, "-c is given more than once"),
				(new[] { "P", "D", "-q", "-q" }, "-q is given more than once"),
				(new[] { "P", "D", "-l", "en", "-l", "ja" }, "-l is given more than once"),
				(new[] { "P", "D", "-nl", "-nl" }, "-nl is given more than once"),
				(new[] { "P", "D", "-ns", "-ns" }, "-ns is given more than once"),
				(new[] { "P", "D", "-x" }, "Unknown option: -x"),
				(new[] { "P", "-f", "-c" }, "Unknown option: -c"),
				(new[] { "P", "D", "-f", "list.txt" }, "can't be given with -f"),
				(new[] { "P", "D", "extra" }, "extra"),
				(new[] { "-c" }, "No protocol folder"),
				(new[] { "P", "D", "-l" }, "No language"),
				(new[] { "P" }, "No driver name"),
				(new[] { "P", "-f" }, "No driver list file"),
			};
			foreach (var (args, message) in cases)
			{
				var wp = new WakeupParam(args);
				// The joined arguments name the failing case in the assertion message.
				Assert.False(wp.IsValid, string.Join(" ", args));
				Assert.Contains(message, wp.ErrorArg);
			}
		}

		[Fact]
		public void ModesAndOptionsAreRead()
		{
			var wp = new WakeupParam(new[] { "P", "D", "-c", "-Q", "-l", "ja", "-nl", "-ns" });
			Assert.True(wp.IsValid && wp.IsDirectMode && wp.IsConsoleMode && wp.IsQuietMode && wp.IsSelectLang
				&& wp.IsGovernLogFileMode && wp.IsGovernStatusFileMode);
			Assert.Equal(("P", "D", "ja"), (wp.ProtocolDir, wp.DriverName, wp.LanguageName));

			wp = new WakeupParam(new[] { "P", "-f", "list.txt" });
			// -f with a list name sets file mode and quiet mode without -q being given.
			Assert.True(wp.IsValid && wp.IsFileMode && wp.IsLoadDriverList && wp.IsQuietMode);
			Assert.Equal("list.txt", wp.FileName);

			wp = new WakeupParam(new[] { "P", "-Rebuild" });
			// -Rebuild is read without regard to case, takes no driver name and also sets quiet
			// mode.
			Assert.True(wp.IsValid && wp.IsRebuild && wp.IsQuietMode && wp.DriverName == null);
		}
	}
}
