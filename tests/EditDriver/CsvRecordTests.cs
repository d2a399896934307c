/*
 * Checks how CsvRecord splits a line: commas inside single or double quotes do not split, and
 * inner fields are trimmed while the last field keeps its spaces. AddRecord appends and returns
 * the running column count, so an empty line gives 1 and then 1 + 2 = 3. Indexing past the end
 * gives null, and SetRecord starts over.
 */
using Xunit;

namespace Tests.EditDriver
{
	public class CsvRecordTests
	{
		[Fact]
		public void SplitsAtCommasOutsideQuotesAndTrimsInnerFields()
		{
			var rec = new global::EditDriver.CsvRecord("a, 'b,c' ,\"d,'e\", f ");
			Assert.Equal(new[] { "a", "'b,c'", "\"d,'e\"", " f " }, rec.Cols);
		}

		[Fact]
		public void AddRecordAppendsAndSetRecordReplaces()
		{
			var rec = new global::EditDriver.CsvRecord();
			Assert.Equal(1, rec.AddRecord(""));
			Assert.Equal(3, rec.AddRecord("x,y"));
			Assert.Equal("y", rec[2]);
			Assert.Null(rec[3]);
			Assert.Equal(2, rec.SetRecord("p,q"));
			Assert.Equal(new[] { "p", "q" }, rec.Cols);
		}
	}
}
