/*
 * Unity PropertyAttribute subclasses that only store data: a title with an HTML color string that
 * defaults to white, and a display name.
 */
using UnityEngine;

public class TitleAttribute : PropertyAttribute {
    public string title;
    public string htmlColor;
    public TitleAttribute (string title, string htmlColor = "#FFFFFF") {
        this.title = title;
        this.htmlColor = htmlColor;
    }
}

public class EnumNameAttribute : PropertyAttribute {
    public string name;
    public EnumNameAttribute (string name) {
        this.name = name;
    }
}
