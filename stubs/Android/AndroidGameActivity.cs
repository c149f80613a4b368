// Stand-in for MonoGame's Android AndroidGameActivity: the activity a game runs in; here the game's window is MonoGame's own desktop window.
namespace Microsoft.Xna.Framework
{
    public class AndroidGameActivity : Android.App.Activity
    {
    }
}
