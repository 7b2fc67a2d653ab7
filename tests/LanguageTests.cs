/*
 * Checks that takeData answers in the language named by the selectedLang pref, which is read again
 * on each call, in a scene that holds only the language component.
 */
using UnityEngine;
using Xunit;

public class LanguageTests : GameTest
{
	[Fact]
	public void TakeDataReadsTheBlockOfTheSavedLanguage()
	{
		LanguageSystem system = null;
		// The builder ignores the scene number and makes just this one object, keeping the
		// component it adds.
		PlayerLoop.SceneBuilder = n => system = new GameObject("Language").AddComponent<LanguageSystem>();
		PlayerLoop.Boot(0);
		PlayerPrefs.SetString("selectedLang", "TR");
		Assert.Equal("Tamamlanan Görevler", system.takeData("MISSIONS_COMPLETED"));
		Assert.Equal("Garajdan 5. tırı seçmelisiniz!", system.takeData("YOU_MUST_PİCK5"));
		PlayerPrefs.SetString("selectedLang", "RU");
		Assert.Equal("Выполнено миссий", system.takeData("MISSIONS_COMPLETED"));
		Assert.Equal("За уже выполненную миссию деньги не начисляются.", system.takeData("YOU_CANT_EARN_MONEY_FROM"));
		PlayerPrefs.SetString("selectedLang", "FR");
		Assert.Equal("Garage", system.takeData("GARAGE"));
	}
}
