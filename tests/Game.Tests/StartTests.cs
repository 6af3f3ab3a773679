using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void PlayerStarts()
        {
            Assert.Equal(0, UnityPlayer.Program.Main(new string[0]));
        }
    }
}
