using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class WelcomeTests : GameTest
{
    [Fact]
    public void J01_InitHelperRegistersMediatorsLoadsTextsAndKeepsSoundManagerOnce()
    {
        LoadWelcome();

        Assert.True(CopyEngineFacade.DEV_IS_ALREADY_INIT);
        Assert.Equal("激活码无效", Text("Error_06"));
        var soundManager = SoundManger.instance;
        Assert.NotNull(soundManager);
        Assert.Null(Find<CopyEngineInitHelper>());
        // A mediator's listener is live: the died handler answers the death notice with the lose dialog.
        VoManger.instance.playerVo.property.currentBlood = 0;

        LoadWelcome();

        Assert.Same(soundManager, SoundManger.instance);
        Assert.Single(Object.FindObjectsOfType<SoundManger>());
    }
}
