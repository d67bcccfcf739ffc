using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Session;

namespace Game.Tests
{
    public class MenuTests
    {
        [Fact]
        public void J1_LanguageChoiceSwitchesEveryTextAndOpensMainMenu()
        {
            using (var session = new Session())
            {
                Assert.True(Get<Toggle>("English").isOn);
                Assert.Equal("Choose a language", Get<Text>("ChooseLanguageWindow/Title").text);

                session.Run("toggle Russian on");

                Assert.False(Get<Toggle>("English").isOn);
                Assert.Equal("Выберите язык", Get<Text>("ChooseLanguageWindow/Title").text);
                Assert.Equal("ru", PlayerPrefs.GetString(Vars.SET_LANGUAGE_CODE));

                session.Run("press Button_Play");
                Assert.Equal(MenuState.MainMenu, Find<MenuManager>().menuState);
                Assert.True(Find<MainMenuWindow>().IsOpen);
                Assert.False(Find<ChooseLanguageWindow>().IsOpen);
            }
        }
    }
}
