/*
 * Texture resource paths; Diamond and CHEER_WORD end in a slash, so callers append a file name to
 * them.
 */
using UnityEngine;

public class TextureRes
{
	/// <summary>
	/// Static readonly rather than const, so it is read at run time and cannot be used where a
	/// constant is required.
	/// </summary>
	public static readonly string Diamond = "Textures/Diamonds/";
	public const string LOCK = "Textures/GameScene/fangkuai2";
	public const string ROCK = "Textures/GameScene/fangkuai3";
	public const string BOMB = "Textures/GameScene/bomb";
	public const string BLOCK = "Textures/GameScene/fangkuai1";
	public const string BIN_TEXTURE = "Textures/GameScene/ashcan_1";
	public const string UNDO_TEXTURE = "Textures/GameScene/undo_1";

    public const string NO_ADS_TEXTURE = "Textures/Elements2/noads";
    public const string BUTTON_ON = "Textures/Elements2/kaiguan_on";
    public const string BUTTON_OFF = "Textures/Elements2/kaiguan_off";
    public const string CHEER_WORD = "Textures/Elements2/";
}
