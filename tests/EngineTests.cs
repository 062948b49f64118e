/*
 * Checks that LotteryEffectCtr turns its object off once the particles under it stop: looping
 * particles keep it active through a second of frames, and one frame after Stop it is off.
 */
using UnityEngine;
using Xunit;

// The engine stand-in runs first-commit MonoBehaviours as Unity would.
[Collection("engine")]
public class EngineTests
{
    public EngineTests()
    {
        // Only frame state is reset; these tests need no login.
        Frame.Clear();
    }

    [Fact]
    public void LotteryEffectTurnsItselfOffOnceItsParticlesStop()
    {
        GameObject effect = new GameObject("effect_get");
        GameObject child = new GameObject("spark");
        child.transform.SetParent(effect.transform);
        ParticleSystem particles = child.AddComponent<ParticleSystem>();
        particles.loop = true;
        particles.Play();
        effect.AddComponent<LotteryEffectCtr>();

        Frame.Run(1f);
        Assert.True(effect.activeSelf);

        particles.Stop();
        Frame.Step();
        Assert.False(effect.activeSelf);
    }
}
