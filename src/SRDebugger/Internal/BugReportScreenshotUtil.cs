/*
 * Captures the screen into ScreenshotData as PNG bytes; callers must run ScreenshotCaptureCo as a
 * coroutine, and any earlier capture is replaced with a warning.
 */
using System.Collections;
using UnityEngine;

namespace SRDebugger.Internal
{
    public class BugReportScreenshotUtil
    {
        public static byte[] ScreenshotData;

        public static IEnumerator ScreenshotCaptureCo()
        {
            if (ScreenshotData != null)
            {
                Debug.LogWarning("[SRDebugger] Warning, overriding existing screenshot data.");
            }

            // Reading pixels before the end of the frame could copy an incompletely rendered
            // image.
            yield return new WaitForEndOfFrame();

            var framebufferTex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            framebufferTex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            framebufferTex.Apply();
            ScreenshotData = framebufferTex.EncodeToPNG();

            Object.Destroy(framebufferTex);
        }
    }
}
