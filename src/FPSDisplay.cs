/*
 * Draws, in debug builds only, the static overallHome and overallAway counters near the top-right
 * of the screen, with a black outline, and survives scene loads. Other code sets those static
 * fields; nothing in this class writes them.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    float timeA;
    public static uint latencyGap = 0;

    public int fps;
    public int lastFPS = 0;
    float lastTime = 0;
    float[] time = null;
    float deltaTime = 0.0f;

    public static float[] updateTime;
    public static int overallHome=0;
    public static int overallAway=0;
    public static bool isMatch = false;

	void Start()
	{
        timeA = Time.timeSinceLevelLoad;
        updateTime = new float[7];
        time = new float[7];
        DontDestroyOnLoad(this);
	}

	// Update is called once per frame
    void Update()
    {
        if (Debug.isDebugBuild == false) return;
    }

    private void DrawText(Rect rect, string text)
    {
        GUIStyle style = new GUIStyle();
        style.alignment = TextAnchor.UpperRight;
        // Font size follows screen height in integer math: at 1080 pixels it is 1080 * 2 / 80 =
        // 27.
        style.fontSize = Screen.height * 2 / 80;

        GUI.Label(rect, text, style);

        GUIStyle textStyle = style;
        Color orgColor = style.normal.textColor;
        style.normal.textColor = Color.black;

        // Four black copies, offset two pixels left, right, up and down, make an outline; each
        // pair of steps returns rect to its start before the white copy is drawn on top.
        rect.x -= 2;
        GUI.Label(rect, text, style);
        rect.x += 4;
        GUI.Label(rect, text, style);
        rect.x -= 2;

        rect.y -= 2;
        GUI.Label(rect, text, style);
        rect.y += 4;
        GUI.Label(rect, text, style);
        rect.y -= 2;

        style.normal.textColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        GUI.Label(rect, text, style);
    }

    void OnGUI()
    {
        if (Debug.isDebugBuild == false) return;

        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        int w = Screen.width, h = Screen.height;
        int posX = w * 32 / 38,
            posY = h * 1 / 30,
            tempX = w * 2 / 7,
            tempY = h * 2 / 40;

        int PosX = posX + 250;
        int newWidth = 300;
        int newHeight = tempY * 4 / 6;

        // At a height of 1080, posY = 36, tempY = 54 and newHeight = 36, so the label rect starts
        // at y = 36 + 36 - 20 = 52 and is 54 tall.
        DrawText(new Rect(PosX - 20, posY + newHeight * 1 - 20, tempX, tempY), string.Format("Home: {0}       Away: {1}\n", overallHome,overallAway));
    }
}
