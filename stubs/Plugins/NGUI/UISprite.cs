// Stands in for NGUI's UISprite: an atlas sprite widget; nothing beyond UIWidget is used.
public class UISprite : UIWidget
{
}
