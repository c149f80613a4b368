using BelreRo;
using BelreRo.Modifyers;
using Microsoft.Xna.Framework;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class BelreRoTests
    {
        [Fact]
        public void AModifyerRunsToItsEndAndIsRemovedUnlessItLoops()
        {
            AnimationEngine engine = new AnimationEngine();
            TextAnimation once = new TextAnimation(null, "", new Vector2(0, 0));
            TextAnimation looped = new TextAnimation(null, "", new Vector2(0, 0));
            engine.Add(new ModifyerMovement(once, new Vector2(100, 50), 0, 1f, ModifyerEffects.None));
            engine.Add(new ModifyerMovement(looped, new Vector2(100, 50), 0, 1f, ModifyerEffects.Loop));

            for (int i = 0; i < 12; i++) engine.Update(0.1f);

            Assert.Equal(new Vector2(100, 50), once._Pos);
            Assert.NotEqual(new Vector2(100, 50), looped._Pos);
        }
    }
}
