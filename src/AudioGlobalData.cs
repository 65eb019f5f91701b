/*
 * Holds clip names as constants. A name such as coin, passed to AudioManager.PlayAudio, resolves
 * to the resource Audio/coin and keys that clip's cached source.
 */
using UnityEngine;

public class AudioGlobalData
{
    public const string bgm = "bgm";
    public const string click = "click";
    public const string coin = "coin";
    public const string complete = "complete";
    public const string gain = "gain";
    public const string goal = "goal";
    public const string kick1 = "kick1";
    public const string kick2 = "kick2";
    public const string kick3 = "kick3";
    public const string kick4 = "kick4";
    public const string win = "win";
}
