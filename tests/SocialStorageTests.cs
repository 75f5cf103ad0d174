/*
 * Checks that the Facebook share builds an escaped feed-dialog URL, read back from the text it
 * writes to Console, and that StorageUtility puts save files under persistentDataPath/data.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using TalreLin.Geometry.Social;
using TalreLin.Geometry.Storage;

public class SocialStorageTests
{
    [Fact]
    public void Facebook_OpensEscapedFeedDialog()
    {
        // Console output is sent to a buffer to capture the "OpenURL" line, and the finally block
        // restores it even if the call throws.
        var o = Console.Out;
        var w = new StringWriter();
        Console.SetOut(w);
        try
        {
            Facebook.OpenFacebookShare("42", "http://a.b/c?d=1", "p q", "n&m", "c/d", "é", "r#");
        }
        finally
        {
            Console.SetOut(o);
        }
        // Every argument is URL-encoded: ':', '/', '?', '=', '&' and '#' as %XX, a space as '+',
        // and é as its UTF-8 bytes %C3%A9.
        Assert.Equal("OpenURL https://www.facebook.com/dialog/feed?app_id=42&link=http%3A%2F%2Fa.b%2Fc%3Fd%3D1&picture=p+q&name=n%26m&caption=c%2Fd&description=%C3%A9&redirect_uri=r%23", w.ToString().Trim());
        // CanFeatureFacebookShare returns the opposite of its argument for both values.
        Assert.False(Facebook.CanFeatureFacebookShare(true));
        Assert.True(Facebook.CanFeatureFacebookShare(false));
    }

    [Fact]
    public void StorageUtility_PathsUnderPersistentData()
    {
        string d = Path.Combine(Application.persistentDataPath, "data");
        Assert.Equal(Path.Combine(d, "profile_7.json"), StorageUtility.GetProfileSavePath("7"));
        Assert.Equal(Path.Combine(d, "app.json"), StorageUtility.GetAppSavePath());
    }
}
