/*
 * Tests check that effects end themselves: the VodooEffect sound, spawned effects removed after
 * their own times, and an Outline object gone after one frame.
 */
using UnityEngine;
using Xunit;

public class EffectsTest
{
    [Fact]
    public void VodooLoopsOnceAndEndsWithItsEndClip()
    {
        Scene.Load();
        VodooEffect vodoo = Object.FindObjectOfType<VodooEffect>();
        AudioSource source = vodoo.GetComponent<AudioSource>();
        // Repeated On and Off calls add nothing: played holds only the loop clip and then the end
        // clip.
        vodoo.On();
        vodoo.On();
        Assert.True(source.isPlaying && source.loop);
        vodoo.Off();
        vodoo.Off();
        Assert.False(source.isPlaying || source.loop);
        Assert.Equal(new[] { source.clip, vodoo.m_vodooEnd }, source.played);
    }

    [Fact]
    public void EffectsRemoveThemselvesInTheirTime()
    {
        Scene.Load();
        GameObject[] effects = PartsRun.SpawnEffects();
        Host.Step(0.1f);
        Host.Step(0.1f);
        // The bool conversion is false once an object is destroyed; the third effect outlasts 19
        // steps and goes on the 20th.
        Assert.Equal(new[] { true, false, true }, System.Array.ConvertAll(effects, e => (bool)e));
        Host.Steps(4, 0.1f);
        Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(effects, e => (bool)e));
        Host.Steps(13, 0.1f);
        Assert.True(effects[2]);
        Host.Step(0.1f);
        Assert.False(effects[2]);
    }

    [Fact]
    public void OutlineRemovesItsObjectOnItsFirstFrame()
    {
        Scene.Load();
        GameObject outline = new GameObject("Outline", typeof(Outline));
        Host.Step();
        Assert.False(outline);
    }
}
