/*
 * Exercises purchases, ads, the site lock and the cross-promotion icon by loading registered
 * scenes through Host, pressing their buttons and checking PlayerPrefs keys, static fields and
 * on-screen text. Host plays the outside services: ApproveNextPurchase lets the next purchase go
 * through, ServeDownload answers the icon download, and SetPageUrl and SetInstalledPackages set
 * what the page and device report. Much of the checked state lives in static fields of
 * nakup_menu_skript, admobdemo, site_lock_skript, ikona_skript and _menu, so tests reset those
 * fields first. Host.Reset with true keeps saved data and models a restart.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The log text _moje.log writes to, for the icon tests.</summary>
static class Obchod
{
    /// <summary>
    /// Finds or makes the Canvas and adds log_txt only when it is missing, so repeated calls still
    /// leave a single log text.
    /// </summary>
    public static void Log()
    {
        GameObject canvas = GameObject.Find("Canvas") ?? new GameObject("Canvas");
        if (canvas.transform.Find("log_txt") == null) Scenes.Node("log_txt", canvas.transform, 0, 0).AddComponent<Text>();
    }
}

/// <summary>Buying "no ads" and heroes through the store.</summary>
public class ShopTests
{
    public ShopTests()
    {
        Host.Reset();
        Scenes.RegisterAll();
        // nakupna_akcia is static and keeps its value across test instances, so it is put back to
        // ziadna_akcia before each test.
        nakup_menu_skript.nakupna_akcia = "ziadna_akcia";
    }

    /// <summary>The scene's own purchase panel.</summary>
    static nakup_menu_skript Panel()
    {
        return GameObject.Find("Canvas_nakup").GetComponent<nakup_menu_skript>();
    }

    [Fact]
    public void No_ads_is_bought_only_when_the_store_confirms_it()
    {
        Host.LoadScene("level001");
        nakup_menu_skript nakup = Panel();
        Host.Run(16);
        nakup.nakup_menu_prid();
        Assert.StartsWith("NO ADS", nakup_menu_skript.textik1.text);
        Assert.Contains("$0.99", nakup_menu_skript.textik2.text);

        // Without an approval the store declines: no no_ads key is saved and the panel still shows
        // the offer.
        nakup.ok_btn_click();
        Assert.False(PlayerPrefs.HasKey("no_ads"));
        Assert.StartsWith("NO ADS", nakup_menu_skript.textik1.text);

        Host.ApproveNextPurchase();
        nakup.ok_btn_click();
        Assert.True(PlayerPrefs.HasKey("no_ads"));
        Assert.Equal("\nItem successfully\npurchased!", nakup_menu_skript.textik1.text);
        // A confirmed purchase saves the key, shows the success text and plays the positivewin
        // sound once.
        Assert.Equal(1, GameObject.Find("Canvas/gramec/positivewin").GetComponent<AudioSource>().playCount);

        // The purchase outlives a restart.
        Host.Reset(true);
        Assert.True(PlayerPrefs.HasKey("no_ads"));
    }

    [Fact]
    public void Menu_sells_the_chosen_hero_and_an_early_purchase_reads_as_restored()
    {
        Host.LoadScene("_menu");
        _menu.levelky_ukazane = false;
        // With the level list hidden and typ 3, the panel's action becomes hero03.
        _menu.typ = 3;
        nakup_menu_skript nakup = Panel();
        Host.Run(2);
        nakup.nakup_menu_prid();
        Assert.Equal("hero03", nakup_menu_skript.nakupna_akcia);
        Host.ApproveNextPurchase();
        nakup.ok_btn_click();
        Assert.True(PlayerPrefs.HasKey("hero03"));
        Assert.False(PlayerPrefs.HasKey("no_ads"));
        // Only hero03 is saved, not no_ads, and the message reports the purchase as restored.
        Assert.Contains("restored", nakup_menu_skript.textik1.text);

        // The panel now only closes: OK buys nothing more, even with the store willing.
        Host.ApproveNextPurchase();
        nakup.ok_btn_click();
        // After a purchase the action falls back to ziadna_akcia, so a further approved OK buys
        // nothing.
        Assert.Equal("ziadna_akcia", nakup_menu_skript.nakupna_akcia);
    }
}

/// <summary>The banner, the interstitial and the rewarded video, and the lives they go with.</summary>
public class AdsTests
{
    public AdsTests()
    {
        Host.Reset();
    }

    /// <summary>Boots the game and opens level001 as level hrana with levelka unlocked and one life left.</summary>
    static _game Level(int levelka, int hrana, bool no_ads = false)
    {
        Host.Reset();
        // admobdemo keeps its ad objects and the last interstitial time in static fields; clearing
        // them lets each level start with no banner, no interstitial and no ad shown.
        admobdemo.handlers_nacitane = false;
        admobdemo.interstitial = null;
        admobdemo.bannerView = null;
        admobdemo.cas_poslednej_interstitial = 0;
        Scenes.RegisterAll();
        if (no_ads) PlayerPrefs.SetInt("no_ads", 1);
        // The level state is set only after boot has reached _menu, waiting up to 3 s.
        Host.LoadScene("boot");
        Host.RunUntil(() => SceneManager.GetActiveScene().name == "_menu", 3);
        _menu.levelka = levelka;
        _menu.hrana_levelka = hrana;
        _menu.whole_stage_level = 0;
        // One life left, so a refill after a win shows up as a change from 1.
        _menu.zivoty = 1;
        Host.LoadScene("level001");
        Host.Run(3);
        return Camera.main.GetComponent<_game>();
    }

    /// <summary>The hero reaches the finish; the results run until their buttons are up.</summary>
    static void Vyhra()
    {
        // The ragdoll torso touching ciel counts as reaching the finish; 5 s let the results come
        // up.
        Host.Trigger(GameObject.Find("panko/ragdoll_panko/torso"), GameObject.Find("ciel"));
        Host.Run(5);
    }

    static bool Banner()
    {
        // The banner counts only if its object exists and reports IsShown.
        return admobdemo.bannerView != null && admobdemo.bannerView.IsShown;
    }

    [Fact]
    public void Past_level_3_a_banner_shows_and_an_interstitial_comes_behind_its_cover_every_30_s()
    {
        // Level 5 is past 3, so a banner shows from the start.
        _game hra = Level(5, 5);
        Assert.True(Banner());
        // The first level end only loads the interstitial; the next one shows it.
        Vyhra();
        Assert.True(admobdemo.interstitial.IsLoaded());
        // A time of 0 means no interstitial has been shown yet.
        Assert.Equal(0, admobdemo.cas_poslednej_interstitial);
        hra.restart_btn_click();
        Host.Run(3);
        Host.Trigger(GameObject.Find("panko/ragdoll_panko/torso"), GameObject.Find("ciel"));
        Assert.True(Host.RunUntil(() => admobdemo.zakrytie_reklama.activeSelf, 8));
        Assert.False(Banner());
        // The cover fills over 0.4 s of game time (play runs at 1.8 times), then the ad shows.
        Host.Run(0.1f);
        Assert.InRange(admobdemo.zakrytie_reklama.GetComponent<Image>().fillAmount, 0.2f, 0.8f);
        Assert.Equal(0, admobdemo.cas_poslednej_interstitial);
        Host.Run(0.2f);
        Assert.False(admobdemo.zakrytie_reklama.activeSelf);
        Assert.InRange(_menu.current_epoch_time() - admobdemo.cas_poslednej_interstitial, 0, 5);

        // Within 30 s of that ad the next level end shows none; 30 s later it does, a new ad in place of the destroyed one.
        int posledna = admobdemo.cas_poslednej_interstitial;
        Camera.main.GetComponent<_game>().restart_btn_click();
        Host.Run(3);
        Vyhra();
        Assert.Equal(posledna, admobdemo.cas_poslednej_interstitial);
        // Moving the stamp back by 30 makes 30 s seem to have passed without waiting.
        admobdemo.cas_poslednej_interstitial -= 30;
        Camera.main.GetComponent<_game>().restart_btn_click();
        Host.Run(3);
        Vyhra();
        Assert.InRange(_menu.current_epoch_time() - admobdemo.cas_poslednej_interstitial, 0, 5);
    }

    [Fact]
    public void A_watched_rewarded_video_sets_the_restore_time_and_saves_it()
    {
        _game hra = Level(1, 1);
        // At level 1 no banner shows.
        Assert.False(Banner());
        // The first press loads the video, the next one shows it.
        hra.watch_btn_click();
        Assert.Equal(0, _menu.restore_epoch_time);
        hra.watch_btn_click();
        int cas = _menu.restore_epoch_time;
        Assert.InRange(_menu.current_epoch_time() - cas, 0, 5);

        Host.Reset(true);
        // The static is cleared before _menu loads, so the value seen afterwards must come from
        // saved data.
        _menu.restore_epoch_time = 0;
        Scenes.RegisterAll();
        Host.LoadScene("_menu");
        Assert.Equal(cas, _menu.restore_epoch_time);
    }

    [Fact]
    public void Lives_refill_only_on_the_highest_unlocked_level_and_no_ads_turns_ads_and_lives_off()
    {
        Level(3, 3);
        Assert.False(Banner());
        Vyhra();
        // Winning level 3 with levelka 3 refills lives to zivoty_max[3].
        Assert.Equal(_menu.zivoty_max[3], _menu.zivoty);

        Level(5, 2);
        Assert.True(Banner());
        Vyhra();
        // hrana 2 is below levelka 5, so the win leaves the single life as it was.
        Assert.Equal(1, _menu.zivoty);

        Level(5, 5, true);
        Assert.False(Banner());
        Assert.Equal("<sprite=3><sprite=2>", GameObject.Find("Canvas/zivoty_txt").GetComponent<TMPro.TextMeshProUGUI>().text);
        Vyhra();
        Camera.main.GetComponent<_game>().restart_btn_click();
        Host.Run(3);
        Vyhra();
        // With no_ads, two wins leave lives at 1 and no interstitial is loaded or stamped.
        Assert.Equal(1, _menu.zivoty);
        Assert.False(admobdemo.interstitial.IsLoaded());
        Assert.Equal(0, admobdemo.cas_poslednej_interstitial);
    }
}

/// <summary>The site lock's verdict, the partner logos and the page's links.</summary>
public class SiteLockTests
{
    /// <summary>
    /// The logo parent of the last page Stranka built, read by Ukazane.
    /// </summary>
    GameObject logo;

    public SiteLockTests()
    {
        Host.Reset();
    }

    /// <summary>Starts a page with the game at top (its address) inside frame (get_url's answer).</summary>
    int Stranka(string top, string frame, params string[] domeny)
    {
        Host.Reset();
        // -1 is neither verdict, so a 0 or 1 returned after 0.5 s shows the script reached a
        // decision in that time.
        site_lock_skript.hra_ukradnuta = -1;
        Application.absoluteURL = top;
        Host.SetPageUrl(frame);
        Host.Build(() =>
        {
            Transform canvas = Scenes.Node("Canvas", null, 0, 0).transform;
            Scenes.Node("url_txt", Scenes.Node("cheat_menu", canvas, 0, 0).transform, 0, 0).AddComponent<Text>();
            GameObject zamok = Scenes.Node("zamok", null, 0, 0);
            Scenes.Node("url_text", Scenes.Node("site_lock", zamok.transform, 0, 0).transform, 0, 0).AddComponent<TextMeshProUGUI>();
            zamok.AddComponent<site_lock_skript>().domainMustContain = domeny;
            logo = Scenes.Node("loga", canvas, 0, 0);
            // Four logo buttons under loga; nastav_logo and nastav_logo2 decide which of them stay
            // active.
            foreach (string b in new[] { "miniclip01_btn", "gametornado01_btn", "google01_btn", "steam01_btn" }) Scenes.Node(b, logo.transform, 0, 0);
            logo.AddComponent<nastav_logo>();
            logo.AddComponent<nastav_logo2>();
        });
        Host.Run(0.5f);
        return site_lock_skript.hra_ukradnuta;
    }

    bool Ukazane(string b)
    {
        return logo.transform.Find(b).gameObject.activeSelf;
    }

    [Fact]
    public void Allowed_page_shows_the_partner_logo_and_links_open_through_the_page()
    {
        // An allowed domain gives 0 and shows only the first logo.
        Assert.Equal(0, Stranka("https://aldelio.example/ragdoll/", "https://aldelio.example/ragdoll/", "aldelio.example"));
        Assert.True(Ukazane("miniclip01_btn"));
        Assert.False(Ukazane("gametornado01_btn") || Ukazane("google01_btn") || Ukazane("steam01_btn"));

        GameObject btn = new GameObject("link_btn");
        btn.AddComponent<goto_link>().link = "https://aldelio.example/games";
        // A pointer press opens the link through the page, read back from LastOpenedWindow.
        Host.PointerDown(btn);
        Assert.Equal("https://aldelio.example/games", Host.LastOpenedWindow);
    }

    [Fact]
    public void Other_pages_are_stolen_and_show_the_other_logos()
    {
        Assert.Equal(1, Stranka("https://games.other.example/ragdoll/", "", "aldelio.example"));
        Assert.False(Ukazane("miniclip01_btn"));
        Assert.True(Ukazane("gametornado01_btn") && Ukazane("google01_btn") && Ukazane("steam01_btn"));

        // The game's own page framed by another site, and an empty domain list, are stolen too;
        // a local file with no frame is the code's own exception.
        Assert.Equal(1, Stranka("https://aldelio.example/ragdoll/", "https://games.other.example/", "aldelio.example"));
        // A local file with no domain list counts as stolen, but with a list and no frame it gets
        // 0.
        Assert.Equal(1, Stranka("file:///home/hra/index.html", ""));
        Assert.Equal(0, Stranka("file:///home/hra/index.html", "", "aldelio.example"));
    }
}

/// <summary>The cross-promotion icon from the asset server and the Facebook page.</summary>
public class IkonaTests
{
    /// <summary>
    /// The address the icon bundle is served from.
    /// </summary>
    const string Adresa = "https://aldelio.example/assets/ikona_aldelio";

    public IkonaTests()
    {
        Host.Reset();
        // ikona_nacitana is static, so it is cleared here so that no earlier load carries over
        // into this test.
        ikona_skript.ikona_nacitana = false;
        Obchod.Log();
    }

    /// <summary>The bundle: an "ikona" whose sub-icons are named by package and weight.</summary>
    static void Servuj(params string[] podikony)
    {
        // A root named like the bundle, a child ikona, and one Image per sub-icon name under it.
        GameObject bundle = new GameObject("ikona_aldelio");
        Transform ikona = Scenes.Ui<Image>("ikona", bundle.transform).transform;
        foreach (string p in podikony) Scenes.Ui<Image>(p, ikona);
        Host.ServeDownload(Adresa, bundle);
    }

    static ikona_skript Ikona()
    {
        ikona_skript ik = null;
        Host.Build(() => ik = Scenes.Ui<Image>("ikona_btn", null).gameObject.AddComponent<ikona_skript>());
        // Two frames give the icon script time to load from the served bundle.
        Host.Frames(2);
        return ik;
    }

    static string Ukazana(ikona_skript ik)
    {
        string meno = null;
        // Walks the loaded icons, skipping more_games, fails if more than one is active, and
        // returns the active one's name or null.
        foreach (Transform t in ik.transform.Find("ikona_nacitana"))
        {
            if (t.gameObject.activeSelf && t.name != "more_games")
            {
                Assert.Null(meno);
                meno = t.name;
            }
        }
        return meno;
    }

    [Fact]
    public void Served_icon_shows_one_other_app_and_its_click_opens_the_store()
    {
        // The first name is this app's own package and is never shown; the other app is.
        Servuj("com.example.ragdollgame<50>", "com.example.other<50>", "more_games");
        ikona_skript ik = Ikona();
        Assert.False(ik.GetComponent<Image>().enabled);
        Assert.Equal("com.example.other<50>", Ukazana(ik));
        Assert.True(ik.transform.Find("ikona_nacitana/more_games").gameObject.activeSelf);
        ik.ikona_click();
        // The store URI carries the package name with its <50> weight removed.
        Assert.Equal("market://details?id=com.example.other", Application.lastOpenedURL);
    }

    [Fact]
    public void Sub_icons_come_by_weight_and_this_apps_own_turn_goes_to_the_next()
    {
        // Weights 30, 40 and 30: this app's 40 passes to the next entry, so x gets 30 of 100 and y
        // gets 70. Over 400 loads x averages 120 with a spread of about 9, so 80 to 160 is about
        // four spreads either way.
        Servuj("com.a.x<30>", "com.example.ragdollgame<40>", "com.a.y<30>");
        int x = 0;
        for (int i = 0; i < 400; i++)
        {
            string u = Ukazana(Ikona());
            if (u == "com.a.x<30>") x++;
            else Assert.Equal("com.a.y<30>", u);
        }
        Assert.InRange(x, 80, 160);
    }

    [Fact]
    public void Failed_download_shows_nothing_and_the_next_start_tries_again()
    {
        // No bundle is served yet, so the download fails and no ikona_nacitana appears.
        ikona_skript ik = Ikona();
        Assert.Null(ik.transform.Find("ikona_nacitana"));
        Servuj("com.a.x<10>");
        // A later start with the bundle served loads the icon.
        Assert.Equal("com.a.x<10>", Ukazana(Ikona()));

        // Below the level it needs, no icon is shown.
        PlayerPrefs.SetInt("levelka", 1);
        Assert.Null(Ikona().transform.Find("ikona_nacitana"));
    }

    [Fact]
    public void Facebook_opens_in_its_app_when_installed_else_on_the_web()
    {
        facebook_script fb = new GameObject("fb").AddComponent<facebook_script>();
        // Without the app installed the page opens on the web; once its package is reported
        // installed, the fb page URI is used.
        fb.goto_facebook();
        Assert.StartsWith("https://www.facebook.com/", Application.lastOpenedURL);
        Host.SetInstalledPackages("com.android.chrome", "com.facebook.katana");
        fb.goto_facebook();
        Assert.StartsWith("fb://page/", Application.lastOpenedURL);
    }
}
