/// <summary>
/// Shortens or word-wraps strings by character count.
/// </summary>
public static class StringExtensions
{
    public static System.String ShortenTo(this System.String stringToShorten, System.Int32 shortenedLength)
    {
        // Strings that already fit are returned unchanged.
        if (shortenedLength >= stringToShorten.Length)
            return stringToShorten;

        // The result is exactly shortenedLength long: "Hello world" cut to 8 keeps "Hello" and
        // adds "...", giving "Hello...".
        return stringToShorten.Substring(0, shortenedLength - 3) + "...";
    }

    /// <summary>
    /// Scans windows of fitLength characters, searching back from the window end for a newline when
    /// checkForNewlines is set, otherwise for a space, which becomes the break; "aaaa bbbb" with 5
    /// becomes "aaaa" and "bbbb" on two lines.
    /// </summary>
    public static System.String FitIn(this System.String stringToFit, System.Int32 fitLength, System.Boolean checkForNewlines = false)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder(stringToFit);
        System.Int32 index = 0;
        System.Int32 length = builder.Length;
        System.Int32 spaceInsertIndex;
        while (length - index > fitLength)
        {
            System.Boolean found = false;
            spaceInsertIndex = 0;
            if (checkForNewlines)
            {
                for (System.Int32 i = fitLength + index; i > index && !found; i--)
                {
                    if (builder[i] == '\n')
                    {
                        found = true;
                        spaceInsertIndex = i;
                    }
                }
            }

            for (System.Int32 i = fitLength + index; i > index && !found; i--)
            {
                if (builder[i] == ' ')
                {
                    found = true;
                    builder[i] = '\n';
                    spaceInsertIndex = i;
                }
            }

            if (found)
            {
                index = spaceInsertIndex + 1;
            }
            else
            {
                // The window has no break point, so the word is split with "-\n": "abcdefgh" with
                // 4 becomes "abc-", "def-", "gh" on three lines.
                builder.Insert(index + fitLength - 1, "-\n");
                index += fitLength + 1;
                // Keeps the loop bound in step with the two inserted characters.
                length += 2;
            }
        }

        return builder.ToString();
    }
}
