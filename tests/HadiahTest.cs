/*
 * Drives the reward-exchange scene through scripted clicks, swipes and key presses, and checks the
 * deal card, the entry and confirmation pop-ups, the GET sent on redemption and the stored star
 * and taken-deal values. Each test seeds stored values with the JSON passed to Load, so the
 * bintang count and hadiahN flags decide which deals are shown and what the player can afford. The
 * helpers read fields of the deal1 card and fill in the entry form, which ends at the confirmation
 * step.
 */
using UnityEngine;
using Xunit;

public class HadiahTest : GameTest
{
    /// <summary>
    /// Reads the text of a named child of the deal1 card, such as Nama, Diskon or Bintang.
    /// </summary>
    static string Deal(string name) { return Obj("deal1").transform.FindChild(name).GetComponent<TextMesh>().text; }

    /// <summary>
    /// True while the discount badge sprite on the deal card is shown.
    /// </summary>
    static bool DiskonLam() { return Obj("deal1").transform.FindChild("diskonLam").GetComponent<SpriteRenderer>().enabled; }

    /// <summary>
    /// Opens the exchange pop-up, types the name and email and presses ambil; callers still have to
    /// press ok to send the request.
    /// </summary>
    static void Entry(string nama, string email) { Do("click tukar", "click nama", "type " + nama, "click email", "type " + email, "click ambil"); }

    [Fact]
    public void BrowsesDealsNotYetTaken()
    {
        // With deal 0 marked taken, the first card shown is Kaos Kuis.
        Load("hadiah", "{\"bintang\": 25, \"hadiah0\": 1}");
        Assert.Equal("25", Text("koin"));
        Assert.Equal("Kaos Kuis", Deal("Nama"));
        Assert.Equal("50%", Deal("Diskon"));
        Assert.True(DiskonLam());
        // The left arrow is hidden on the first deal shown, and the right arrow is hidden on the
        // last (checked after the swipe).
        Assert.False(Obj("kiri").activeSelf);
        Do("swipe left");
        Assert.Equal("Tiket Bioskop", Deal("Nama"));
        Assert.Equal("30", Deal("Bintang"));
        Assert.False(DiskonLam());
        Assert.False(Obj("kanan").activeSelf);
        Do("click kiri");
        Assert.Equal("Kaos Kuis", Deal("Nama"));
        Assert.True(Obj("kanan").activeSelf);
    }

    [Fact]
    public void RedeemsDealThroughServer()
    {
        Load("hadiah", "{\"bintang\": 25}");
        Entry("Budi", "budi@mail.com");
        Assert.Equal("budi@mail.com", Text("emailConfirm"));
        // Once ambil succeeds, the confirmation shows the email, and the email field reads empty.
        Assert.Equal("", Text("email"));
        Do("click batal");
        Assert.Equal("Budi", Text("nama"));
        Do("click ambil", "click ok");
        Assert.Contains("GET /area51/hadiah/pulsa.php?n=Budi&e=budi@mail.com  -> 200", Output);
        Assert.True(Obj("berhasil").activeSelf);
        // Redeeming the first deal costs 10 stars here: 25 - 10 = 15, and hadiah0 is set so that
        // deal is skipped from then on.
        Assert.Equal(15, PlayerPrefs.GetInt("bintang", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("hadiah0", 0));
        Assert.Equal("Kaos Kuis", Deal("Nama"));
        // Loading without JSON keeps the stored values, so the balance of 15 and the taken flag
        // still hold.
        Load("hadiah");
        Assert.Equal("15", Text("koin"));
        Assert.Equal("Kaos Kuis", Deal("Nama"));
    }

    [Fact]
    public void EscapeClosesEntryThenLeaves()
    {
        Load("hadiah", "{\"bintang\": 25}");
        // The first Escape only closes the entry pop-up; the scene stays loaded until a second
        // Escape.
        Do("click tukar", "key Escape");
        Assert.False(Obj("popUpEmail").activeSelf);
        Assert.DoesNotContain("LoadLevel", Output);
        Do("key Escape");
        Assert.Contains("LoadLevel Home", Output);
    }

    [Fact]
    public void TooFewStarsShowsTidakCukup()
    {
        // Five stars are fewer than the 10 the first deal costs, so tukar opens tidakCukup instead
        // of the entry form.
        Load("hadiah", "{\"bintang\": 5}");
        Do("click tukar");
        Assert.True(Obj("tidakCukup").activeSelf);
        Assert.False(Obj("popUpEmail").activeSelf);
        Do("key Escape");
        Assert.False(Obj("tidakCukup").activeSelf);
        Assert.DoesNotContain("LoadLevel", Output);
    }

    [Theory]
    [InlineData("", "budi@mail.com")]
    [InlineData("Budi", "budi.mail@com")]
    [InlineData("Budi", "budi@x@mail.com")]
    public void AmbilRefusesBadEntry(string nama, string email)
    {
        Load("hadiah", "{\"bintang\": 25}");
        Entry(nama, email);
        Assert.False(Obj("confirm").activeSelf);
        Assert.True(Obj("popUpEmail").activeSelf);
    }

    [Fact]
    public void ServerDownOpensGagal()
    {
        Load("hadiah", "{\"bintang\": 25}");
        Entry("Budi", "budi@mail.com");
        ServerDown(() => Do("click ok"));
        Assert.True(Obj("gagal").activeSelf);
        // When the request fails, no stars are taken and the deal stays available.
        Assert.Equal(25, PlayerPrefs.GetInt("bintang", 0));
        Assert.Equal("Pulsa 10rb", Deal("Nama"));
    }

    [Fact]
    public void TakingLastDealShowsHabis()
    {
        // With deals 0 and 2 taken, only one deal is left; redeeming it lowers 40 to 20 and hides
        // the card behind habis.
        Load("hadiah", "{\"bintang\": 40, \"hadiah0\": 1, \"hadiah2\": 1}");
        Entry("Budi", "budi@mail.com");
        Do("click ok");
        Assert.True(Obj("habis").activeSelf);
        Assert.False(Obj("deal1").activeSelf);
        Assert.Equal(20, PlayerPrefs.GetInt("bintang", 0));
        Do("click kembali");
        Assert.Contains("LoadLevel Home", Output);
    }
}
