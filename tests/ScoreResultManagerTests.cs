/*
 * Checks two units on their own: the kill-count display, built through Scene.Build so its sprite
 * and slot fields are set before the object is activated, and the save bundle's byte round trip
 * and its null results for bad input.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScoreResultManagerTests
{
    [Fact]
    public void StartShowsZeroThenDisplayKillCountShowsDigitsFromTheRight()
    {
        Sprite[] sprites = new Sprite[10];
        for (int i = 0; i < 10; i++)
        {
            sprites[i] = new Sprite(40, 60);
        }
        Image[] slots = new Image[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject slot = new GameObject("Digit" + i);
            slot.AddComponent(typeof(RectTransform));
            slots[i] = slot.AddComponent(typeof(Image)) as Image;
        }

        // Both arrays are assigned while the object is still inactive, so they are in place before
        // activation.
        ScoreResultManager score = Scene.Build<ScoreResultManager>(m => { m._numberImgs = sprites; m._displayImgs = slots; });

        Assert.Same(sprites[0], slots[0].sprite);
        Assert.Equal(-128f, slots[0].gameObject.GetComponent<RectTransform>().localPosition.x);
        Assert.False(slots[1].gameObject.activeSelf);

        // 120 is laid out rightmost digit first: slot 0 gets 0, slot 1 gets 2 and slot 2 gets 1,
        // each 30 units further left than the one before, and the unused fourth slot stays hidden.
        score.DisplayKillCount(120);

        int[] digits = { 0, 2, 1 };
        float[] xs = { -128f, -158f, -188f };
        for (int i = 0; i < 3; i++)
        {
            Assert.True(slots[i].gameObject.activeSelf);
            Assert.Same(sprites[digits[i]], slots[i].sprite);
            Assert.Equal(xs[i], slots[i].gameObject.GetComponent<RectTransform>().localPosition.x);
        }
        Assert.False(slots[3].gameObject.activeSelf);
    }
}

public class SaveDataBundleTests
{
    [Fact]
    public void CoinsRoundTripThroughBytes()
    {
        byte[] bytes = SaveDataBundle.ToByteArray(new SaveDataBundle(250.5f));

        Assert.Equal(250.5f, SaveDataBundle.FromByteArray(bytes).m_coins);
    }

    [Fact]
    public void EmptyInputOrAnotherTypeGivesNull()
    {
#pragma warning disable SYSLIB0011
        System.IO.MemoryStream other = new System.IO.MemoryStream();
        new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(other, new List<int> { 1 });
#pragma warning restore SYSLIB0011

        Assert.Null(SaveDataBundle.FromByteArray(null));
        Assert.Null(SaveDataBundle.FromByteArray(new byte[0]));
        // A serialized List<int> is read back as the wrong type, so the result is null and a
        // message containing "Unexpected type" is written to the console.
        Assert.Contains("Unexpected type", Scene.Output(() => Assert.Null(SaveDataBundle.FromByteArray(other.ToArray()))));
    }
}
