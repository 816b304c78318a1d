/*
 * Steps the game through a Run harness, waiting on named values until the start sequence reaches
 * the splash and then the title, and checks that pressing A on the splash skips ahead to the
 * title.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Ranger.Tests
{
    public class StartTests
    {
        [Fact]
        public void The_start_goes_through_loading_and_the_splash_to_the_title()
        {
            using Run run = new Run();
            run.Until(() => run.Get<state>("State") == state.Splash, 200);
            Assert.NotNull(run.Get<object>("effect_colour"));
            run.Until(() => run.Get<state>("State") == state.Title, 1500);
            Assert.True(run.Get<bool>("Press_Start"));
            // Once the title has brightened, its white flash has faded off the screen.
            run.Until(() => run.Get<float>("Title_Bright") == 0, 200);
            Color[] screen = run.Screen();
            // 100 * 1280 + 100 picks the pixel at column 100 of row 100 when each row holds 1280
            // colours.
            Assert.NotEqual(Color.White, screen[100 * 1280 + 100]);
        }

        [Fact]
        public void A_on_the_splash_skips_to_the_title()
        {
            using Run run = new Run();
            // Both conditions must hold, so A is pressed only once Fade has reached 0 on the
            // splash.
            run.Until(() => run.Get<state>("State") == state.Splash && run.Get<int>("Fade") == 0, 200);
            run.Press(Buttons.A);
            run.Until(() => run.Get<state>("State") == state.Title, 60);
        }
    }
}
