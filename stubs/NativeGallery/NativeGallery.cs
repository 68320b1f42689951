// Stand-in for the NativeGallery plugin: "the gallery" is the folder GAME_DATA/<album>.
using System;
using System.IO;
using UnityEngine;

public static class NativeGallery
{
    // A 1x1 PNG: the stand-in textures hold no pixels.
    const string Placeholder = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAQAAAC1HAwCAAAAC0lEQVR42mP8/x8AAwMCAO+ip1sAAAAASUVORK5CYII=";

    public static void SaveImageToGallery(Texture2D image, string album, string filename)
    {
        string dir = Path.Combine(Application.persistentDataPath, album);
        Directory.CreateDirectory(dir);
        string path = Path.Combine(dir, filename);
        File.WriteAllBytes(path, Convert.FromBase64String(Placeholder));
        Engine.Out.WriteLine("[gallery] saved " + path);
    }
}
