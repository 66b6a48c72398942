/// <summary>
/// Characters that can speak in a dialogue.
/// </summary>
public enum DialogueCharacters
{
	QuestBot,
	QuestMagBot,
	Dracula,
	Corrodus,
	Infernus,
	Lorcan,
	Priestess,
	Realmcrush,
	Shaman_Koh,
	SOLO,
	Traakk
}

/// <summary>
/// Side of the screen a speaker stands on.
/// </summary>
public enum Alignment
{
	LEFT,
	RIGHT
}

/// <summary>
/// One speaker block of a dialogue: who speaks, the lines in order and the side they stand on.
/// </summary>
public class CharacterDialogue
{
	public DialogueCharacters Character;
	public string[] Lines;
	public Alignment Alignment;

	public CharacterDialogue(DialogueCharacters character, string[] lines, Alignment alignment)
	{
		Character = character;
		Lines = lines;
		Alignment = alignment;
	}
}
