/*
 * Empty EnvItemBase subclass serving as the base of the AI props.
 */
using UnityEngine;

public class EnvAiBase : EnvItemBase
{

}
