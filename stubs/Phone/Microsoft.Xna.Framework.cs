// Stand-in for XNA's Microsoft.Xna.Framework.Game, which the app uses only to end itself.
using PhoneStub;

namespace Microsoft.Xna.Framework
{
    public class Game
    {
        public void Exit()
        {
            PhoneRuntime.Closed = true;
        }
    }
}
