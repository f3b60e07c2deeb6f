/*
 * Checks that the NoAds purchase hides the banner, closes the Buy screen and sets byte 10 of
 * sdd.dat only when the store answers paid. Tapping Buy or Restore before that leaves all three as
 * they were.
 */
using Billing;
using Xunit;

public class AdsTests {
    [Fact]
    public void NoAdsIsSavedAndHidesTheBannerOnlyWhenTheStoreAnswersPaid() {
        Player player = new Player();
        Assert.Contains("Ads: banner ca-app-pub-3940256099942544/6300978111 shown at Bottom", player.Start());
        player.Type("tap NoAds");
        Assert.DoesNotContain("hidden", player.Type("tap Buy", "tap Restore"));
        Assert.Equal(0, player.Saved("sdd.dat")[10]);
        Assert.Single(player.Shown("Buy"));
        Store.answersPaid = true;
        try {
            Assert.Contains("hidden", player.Type("tap Buy"));
        } finally {
            // This runs even when the assert fails, because Store.answersPaid is static and the
            // tests share one process.
            Store.answersPaid = false;
        }
        Assert.Equal(1, player.Saved("sdd.dat")[10]);
        Assert.Empty(player.Shown("Buy"));
        Assert.DoesNotContain("Ads:", player.Start());
        player.Type("tap NoAds", "tap Close");
        Assert.Empty(player.Shown("Buy"));
    }
}
