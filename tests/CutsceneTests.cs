/*
 * Checks the cutscene at scene 25: its music plays at volume 0.3, three Next clicks move the
 * animator to step 2 without leaving the scene, GoToLevelDestination opens level 26, and the slide
 * sound stays silent once statusSFX is 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CutsceneTests : EngineTest
{
    [Fact]
    public void CutscenePreloadsItsLevelAndStepsToIt()
    {
        Start();
        Play("load 25");
        Assert.True(Get<AudioSource>("Cutscene Music").isPlaying);
        Assert.Equal(0.3f, Get<AudioSource>("Cutscene Music").volume);
        Play("frames 30", "click Next", "click Next", "click Next");
        Assert.Equal(25, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(2, Get<Animator>("Cutscene").GetInteger("cutscene"));
        Play("send Cutscene PlaySlideSFX");
        Assert.True(Get<AudioSource>("Slide Sound").isPlaying);
        Play("send Cut Scene Manager GoToLevelDestination", "frames 1");
        Assert.Equal(26, SceneManager.GetActiveScene().buildIndex);

        // A statusSFX of 1 mutes the slide sound. Scene 50 is used because it also has a Cutscene
        // object.
        PlayerPrefs.SetInt("statusSFX", 1);
        Play("load 50", "send Cutscene PlaySlideSFX");
        Assert.False(Get<AudioSource>("Slide Sound").isPlaying);
    }
}
