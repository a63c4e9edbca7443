using UnityEngine;
using Xunit;

public class ScreenTests
{
	[Fact]
	public void StartShowsOverlayThenFavorites()
	{
		App.Install();
		Scene.Build();
		PlayerLoop.Frame(0.02f);
		Assert.True(App.Find<gProgress>("Progress").isOn);
		Assert.True(App.Until(() => Globals.CurrentStage == Globals.SCREEN_STAGE_list));
		Assert.False(App.Find<gProgress>("Progress").isOn);
		Assert.Equal("Dog,Truck", App.Items("frmMain"));
		Assert.True(App.Find<Form>("frmMain").open);
		Assert.NotNull(GameObject.Find("BackButton"));
		Assert.False(Globals.IsAppBlackMode);
	}

	[Theory]
	[InlineData(false, 0)]
	[InlineData(true, 1)]
	public void FirstScreenIsCategoriesOfflineOrWhenAsked(bool network, int openCategories)
	{
		App.Install();
		// Both cases reach categories: offline with OPENCATEGORIES 0, and online with it set to 1.
		if (!network)
			Application.internetReachability = NetworkReachability.NotReachable;
		PlayerPrefs.SetInt("OPENCATEGORIES", openCategories);
		Scene.Build();
		Assert.True(App.Until(() => App.Find<Form>("frmCategory").open));
		Assert.Equal("Favorites,Animals,Cars,Flowers,People,Houses,Birds", App.Items("frmCategory"));
		Assert.False(App.Find<gProgress>("Progress").isOn);
		Assert.Equal(Globals.SCREEN_STAGE_category, Globals.CurrentStage);
	}

	[Fact]
	public void CategoryShowsItsApps()
	{
		App.Install();
		PlayerPrefs.SetInt("OPENCATEGORIES", 1);
		Scene.Build();
		Assert.True(App.Until(() => App.Find<Form>("frmCategory").open));
		// li_cat indexes follow the list order, so 2 is Cars and 1 is Animals, with Favorites at
		// 0.
		Example.Command("click li_cat 2");
		Assert.Equal("Truck,Bus,Racing car", App.Items("frmMain"));
		Example.Command("click BackButton");
		Example.Command("click li_cat 1");
		Assert.Equal("Cat,Dog,Horse,Fox", App.Items("frmMain"));
		Assert.Equal(Globals.SCREEN_STAGE_list, Globals.CurrentStage);
	}

	[Fact]
	public void BackReturnsToCategoriesAndSavesStorage()
	{
		App.Install();
		Scene.Build();
		Assert.True(App.Until(() => Globals.CurrentStage == Globals.SCREEN_STAGE_list));
		// The test takes this in-memory rename surviving the CreateStorage(false) call below as
		// proof that Back wrote the storage out.
		gStorage.Categories[0].Name = "Renamed";
		Example.Command("click BackButton");
		PlayerLoop.Frame(0.02f);
		CanvasGroup list = App.Find<CanvasGroup>("frmMain");
		Assert.True(list.alpha == 0 && !list.blocksRaycasts && !list.interactable);
		Assert.True(App.Find<Form>("frmCategory").open);
		Assert.Null(GameObject.Find("BackButton"));
		Assert.Equal(Globals.SCREEN_STAGE_category, Globals.CurrentStage);
		// Pressing the top toolbar while already on categories leaves the list hidden and the
		// stage unchanged.
		App.Find<ManagerForms>("ToolBarTop").OnClick();
		PlayerLoop.Frame(0.02f);
		Assert.True(App.Find<Form>("frmCategory").open && list.alpha == 0);
		Assert.Equal(Globals.SCREEN_STAGE_category, Globals.CurrentStage);
		App.Find<gStorage>("Startup").CreateStorage(false);
		Assert.Equal("Renamed", gStorage.Categories[0].Name);
	}
}
