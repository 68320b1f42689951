// Stand-in for the NativeGallery plugin: "the gallery" is the folder GAME_DATA/<album>; a picture is saved as a PNG of its
// size, blank as the stand-in textures hold no pixels.
using System;
using System.IO;
using BigGustave;
using UnityEngine;

public static class NativeGallery
{
    public static void SaveImageToGallery(Texture2D image, string album, string filename)
    {
        if (image == null) throw new ArgumentNullException(nameof(image));
        byte[] png = PngBuilder.Create(image.width, image.height, true).Save();
        string dir = Path.Combine(Application.persistentDataPath, album);
        Directory.CreateDirectory(dir);
        string path = Path.Combine(dir, filename);
        File.WriteAllBytes(path, png);
        Engine.Out.WriteLine("[gallery] saved " + path);
    }
}
