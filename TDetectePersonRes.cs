using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// The result of one person detection: whether people were found, and their boxes in image
/// pixels.
/// </summary>
public class TDetectePersonRes
{
    public bool isHavePerson;
    public List<Rectangle> personRects = new List<Rectangle>();
}
