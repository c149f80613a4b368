/*
 * Steps one shared animation engine with fixed frame times and checks the positions and scales its
 * movement and scale modifiers leave on text animations. Modifiers added later run beside the
 * looped one still in the engine.
 */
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

            // Twelve steps of 0.1 s make 1.2 s, past the one-second duration, so the unlooped move
            // ends at its target while the looped one has started over.
            for (int i = 0; i < 12; i++) engine.Update(0.1f);

            Assert.Equal(new Vector2(100, 50), once._Pos);
            Assert.NotEqual(new Vector2(100, 50), looped._Pos);

            // At 60 frames a second: a delayed move waits, a move and a scale are half done half
            // way, and a unit's move ends where its offset went
            TextAnimation late = new TextAnimation(null, "", new Vector2(0, 0));
            TextAnimation text = new TextAnimation(null, "", new Vector2(0, 0)) { _Text = "ab", _Text_Animation = new[] {
                new TextAnimation.TextAnimationUnit('a', new Vector2(5, 12), Vector2.Zero), new TextAnimation.TextAnimationUnit('b', new Vector2(15, 12), Vector2.Zero) } };
            engine.Add(new ModifyerMovement(late, new Vector2(100, 50), 1f, 1f, ModifyerEffects.None));
            engine.Add(new ModifyerMovement(text, new Vector2(100, 50), 0, 1f, ModifyerEffects.None));
            engine.Add(new ModifyerScale(text, 2f, 0, 1f, ModifyerEffects.None));
            engine.Add(new ModifyerMovement(text, new Vector2(100, 50), 0, 1f, 1, ModifyerEffects.None));
            // Thirty frames of 1/60 s are half a second: X is near 50 of 100 and scale is near
            // 1.5. The move delayed by 1 s has not yet begun.
            for (int i = 0; i < 30; i++) engine.Update(1 / 60f);
            Assert.Equal(new Vector2(0, 0), late._Pos);
            Assert.InRange(text._Pos.X, 45f, 55f);
            Assert.InRange(text._Text_Animation[0].Scale, 1.45f, 1.55f);
            // Seventy frames in all pass one second, so unit b's offset (15, 12) plus the move
            // (100, 50) gives (115, 62).
            for (int i = 0; i < 40; i++) engine.Update(1 / 60f);
            Assert.Equal(new Vector2(115, 62), text._Text_Animation[1]._Pos_Off_Set);
        }
    }
}
