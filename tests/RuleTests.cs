/*
 * Checks game rules with no scenes: the climb speed curve, TinyXmlReader's tag scanning and a
 * save/load round trip. These tests set the static AppModel fields directly instead of calling
 * Play.Fresh.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

public class RuleTests
{
	[Theory]
	[InlineData(0f, 3.54f)]
	[InlineData(100f, 3.54f + (100 + 75) * 0.0188f)]
	[InlineData(150f, 7.965f)]
	[InlineData(156f, 7.965f)]
	public void SpeedDoublesItsGainUpTo50mThenGrowsSlowerButNeverPastTheMax(float distance, float speed)
	{
		AppModel._currentDistance = distance;
		// Compared to 3 decimal places.
		Assert.Equal(speed, AppModel.GetCurrentSpeed(), 3);
	}

	[Fact]
	public void TinyXmlReaderReadsTagsContentAndStopsAtTheEndingTag()
	{
		var reader = new TinyXmlReader("<sections a=\"1\">\n <section> one </section><section>two</section></sections><tail>");
		Assert.True(reader.Read());
		Assert.Equal("sections", reader.tagName);
		Assert.True(reader.isOpeningTag);
		// Read with an enclosing tag name returns each inner opening and closing tag in turn, and
		// false once it reaches that tag's end.
		Assert.True(reader.Read("sections"));
		Assert.Equal("section", reader.tagName);
		// Content is trimmed: " one " becomes "one".
		Assert.Equal("one", reader.content);
		Assert.True(reader.Read("sections"));
		Assert.False(reader.isOpeningTag);
		Assert.True(reader.Read("sections"));
		Assert.Equal("two", reader.content);
		Assert.True(reader.Read("sections"));
		Assert.False(reader.Read("sections"));
		// Plain Read stays false after the end, even though a tail tag follows.
		Assert.False(reader.Read());
		Assert.False(reader.Read());
	}

	[Fact]
	public void GameDataSavedOnItsOwnThreadIsReadBackByLoad()
	{
		AppModel._data = new GameData();
		AppModel._data._highscore = 42;
		AppModel._data._likeState = LikeState.No;
		AppModel._data._coinCount = 7;
		// Waits for the background save; the fresh GameData before Load proves the values came
		// back from disk.
		var file = Play.Saved();
		AppModel._data = new GameData();
		AppModel.Load();
		Assert.Equal(42, AppModel._data._highscore);
		Assert.Equal(7, AppModel._data._coinCount);
		Assert.Equal(LikeState.No, AppModel._data._likeState);
		Assert.True(File.Exists(file));
	}
}
