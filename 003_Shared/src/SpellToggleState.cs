/// <summary>
/// Three-state toggle where None is -1, False 0 and True 1, so default(SpellToggleState) is False
/// rather than None.
/// </summary>
public enum SpellToggleState
{
    None = -1,
    False,
    True,
}
