/*
 * Fills in the question-submission form and checks the POST it sends, the success and failure
 * notices, and that every field goes back to its placeholder text afterwards.
 */
using Xunit;

public class SoalTest : GameTest
{
    [Fact]
    public void SubmitsQuestionAndPutsPlaceholdersBack()
    {
        Load("soal", "{}");
        // The efek object is not part of this scene at load.
        Assert.Null(Obj("efek"));
        Do("click soal", "type Apa nama ibukota negara Jepang sekarang?");
        // A long question is shown with a line break inserted, and that break is kept in the
        // posted soal field as an escaped \n.
        Assert.Equal("Apa nama ibukota negara \nJepang sekarang?", Text("soal"));
        Do("click jawab0", "type Tokyo", "click jawab1", "type Kyoto", "click jawab2", "type Osaka", "click twitter", "type budi");
        // The twitter handle is shown with an @ in front, even though it was typed without one.
        Assert.Equal("@budi", Text("twitter"));
        Do("click kirim");
        Assert.Contains("Play buttPress", Output);
        Assert.Contains("POST /area51/KuisGalau/submitSoal.php soal=Apa nama ibukota negara \\nJepang sekarang?&jaw0=Tokyo&jaw1=Kyoto&jaw2=Osaka&twitter=@budi -> 200", Output);
        Assert.True(Obj("notif").activeSelf);
        Assert.Equal("tap disini utk mengisi soal", Text("soal"));
        Assert.Equal("tap disini utk jawaban", Text("jawab2"));
        Assert.Equal("@ <tap disini utk twittermu>", Text("twitter"));
    }

    [Fact]
    public void MissingFieldShowsNotifGagalAndPostsNothing()
    {
        Load("soal", "{}");
        // jawab2 is left empty, so the form must not be sent.
        Do("click soal", "type Apa?", "click jawab0", "type Tokyo", "click jawab1", "type Kyoto", "click twitter", "type @budi", "click kirim");
        Assert.True(Obj("notifGagal").activeSelf);
        Assert.False(Obj("notif").activeSelf);
        Assert.DoesNotContain("submitSoal", Output);
        // Even a refused submission puts the placeholders back.
        Assert.Equal("tap disini utk mengisi soal", Text("soal"));
    }

    [Fact]
    public void ServerDownShowsNotifGagalNotNotif()
    {
        Load("soal", "{}");
        Do("click soal", "type Apa?", "click jawab0", "type Tokyo", "click jawab1", "type Kyoto", "click jawab2", "type Osaka", "click twitter", "type budi");
        // All fields are filled, so a notice other than the success one can only come from the
        // failed request.
        ServerDown(() => Do("click kirim"));
        Assert.True(Obj("notifGagal").activeSelf);
        Assert.False(Obj("notif").activeSelf);
    }
}
