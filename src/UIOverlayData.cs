/*
 * Holds an overlay's title and text for subclasses to extend; UIOverlayManager queues instances
 * and passes each to an overlay's Init.
 */
using UnityEngine;

public abstract class UIOverlayData 
{
    protected string title;
    protected string text;

    public UIOverlayData(string title, string text)
    {
        this.title = title;
        this.text = text;
    }

    public string Title
    {
        get { return title; }
    }

    public string Text
    {
        get { return text; }
    }
}
