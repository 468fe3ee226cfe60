namespace AdamantAntsXBOX
{
    /// <summary>
    /// An airstrike bomb. The game only keeps lists of these; the bombs actually
    /// dropped are type 2 Mortar objects.
    /// </summary>
    public class AirstrikeBomb
    {
    }
}
