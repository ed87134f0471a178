using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests : Play
{
    [Fact]
    public void StartShowsTheMenuAndRestoresTheSettings()
    {
        Start(("music", 1));
        Assert.Equal(new[] { "TapToPlay", "Setting" }, Clickable());
        Assert.False(MusicAndSoundsController.instance.AudioSourceMusic.mute);
        Assert.True(MusicAndSoundsController.instance.AudioSourceSounds.mute);
        Do("click Setting");
        Assert.Contains("labels: CHALLENGE | Pass level 20 to unlock | ON | OFF", Host.Show());
    }

    [Fact]
    public void TapToPlayBuildsLevelOne()
    {
        Start();
        Do("click TapToPlay", "wait 1");
        string show = Host.Show();
        Assert.Contains("LEVEL 1", show);
        Assert.Contains("Red: Button", show);
        Assert.NotNull(RandomBG.instance.SprBG.sprite2D);
    }
}
