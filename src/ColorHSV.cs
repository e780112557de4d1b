/*
 * Holds a colour as hue in degrees, saturation, value and alpha, and converts from and back to
 * Unity's RGB Color. A grey or black input stores hue -1 with saturation 0, and ToColor returns
 * grey whenever saturation is 0, so ToColor never uses that hue.
 */
using UnityEngine;

internal class ColorHSV {
    private float h;
    private float s;
    private float v;
    private float a;

    public ColorHSV(float h, float s, float v) 
    {
        this.h = h;
        this.s = s;
        this.v = v;
        this.a = 1.0f;
    }

    public ColorHSV(float h, float s, float v, float a) 
    {
        this.h = h;
        this.s = s;
        this.v = v;
        this.a = a;
    }
    
    public ColorHSV(Color color) {
        float min = Mathf.Min(Mathf.Min(color.r, color.g), color.b);
        float max = Mathf.Max(Mathf.Max(color.r, color.g), color.b);
        float delta = max - min;
 
        this.v = max;
        if (!Mathf.Approximately(max, 0)) this.s = delta / max;
        else
        {
            this.s = 0;
            this.h = -1;
            return;
        }
 
        if (Mathf.Approximately(min, max)) 
        {
            this.v = max;
            this.s = 0;
            this.h = -1; 
        }
        else 
        {
            // The hue sector depends on which channel is the maximum; e.g. (1, 0.5, 0) has red as
            // maximum and delta 1, so h is 0.5, and times 60 gives 30 degrees.
            if (color.r == max) this.h = (color.g - color.b) / delta;
            else if (color.g == max) this.h = 2 + (color.b - color.r) / delta;
            else this.h = 4 + (color.r - color.g) / delta;
 
            this.h *= 60;
            // Colours with red as maximum and blue above green give a negative hue, which wraps
            // into 0 to 360.
            if (this.h < 0) this.h += 360;
        }
    }
 
    public Color ToColor() 
    {
        if (s == 0) return new Color(v, v, v, a);
        float hue = h / 60;
        // i picks one of six 60-degree sectors; hue 30 gives i 0 and f 0.5, so with s 1 and v 1
        // the result is (1, 0.5, 0).
        int i = Mathf.FloorToInt(hue);
        float f = hue - i;
        float p = v * (1 - s);
        float q = v * (1 - s * f);
        float t = v * (1 - s * (1 - f));
        Color color = new Color(0.0f, 0.0f, 0.0f, a);

        switch(i) 
        {
            case 0:
                color.r = v;
                color.g = t;
                color.b = p;
                break;

            case 1:
                color.r = q;
                color.g = v;
                color.b = p;
                break;

            case 2:
                color.r = p;
                color.g = v;
                color.b = t;
                break;

            case 3:
                color.r = p;
                color.g = q;
                color.b = v;
                break;

            case 4:
                color.r = t;
                color.g = p;
                color.b = v;
                break;
            // The default covers sector 5, hues from 300 up to 360.
            default:
                color.r = v;
                color.g = p;
                color.b = q;
                break;
        }
        return color;
    }
 
    public override string ToString() => string.Format("h: {0:0.00}, s: {1:0.00}, v: {2:0.00}, a: {3:0.00}", h, s, v, a);
}
