/*
 * Groups textures for four UI buttons into a default set and a clicked set, joined in
 * TextureUIButton; [System.Serializable] lets Unity serialize them as fields of other objects.
 */
using UnityEngine;

[System.Serializable]
public class TexttureUIButtonDefault
{
    public Texture buttonNewWaveOn;
    public Texture buttonPauseOn;
    public Texture buttonFaster1x;
    public Texture buttonSettingOn;
}
[System.Serializable]
public class TexttureUIButtonClicked
{
    public Texture buttonNewWaveOff;
    public Texture buttonPauseOff;
    public Texture buttonFaster2x;
    public Texture buttonSettingOff;
}
[System.Serializable]
public class TextureUIButton
{
    public TexttureUIButtonDefault textureUIButtonDefault;
    public TexttureUIButtonClicked textureUIButtonClicked;
}
