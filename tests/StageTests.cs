using Xunit;

public class StageTests : Play
{
	[Fact] public void S01() => AssertCleared(Played(1), 1);
}
