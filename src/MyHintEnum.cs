/// <summary>
/// The hint a MyHintDialogBoxManager asks to confirm; it shows the matching icon.
/// </summary>
public enum MyHintEnum
{
    HINT_SOLVE_QUESTION,
    HINT_SHOW_LETTER,
    HINT_REMOVE_LETTER
}
