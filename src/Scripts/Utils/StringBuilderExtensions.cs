/// <summary>
/// Chainable helpers that append sequences to a StringBuilder or drop characters from it, each
/// returning the same builder. The bool overload writes each value through ToBit.
/// </summary>
public static class StringBuilderExtensions
{
    public static System.Text.StringBuilder AppendCollection(this System.Text.StringBuilder builder, System.Collections.Generic.IEnumerable<bool> collection)
    {
      foreach (bool item in collection)
      {
        builder.Append(item.ToBit());
      }

      return builder;
    }

    public static System.Text.StringBuilder AppendCollection<T>(this System.Text.StringBuilder builder, System.Collections.Generic.IEnumerable<T> collection)
    {
      foreach (T item in collection)
      {
        builder.Append(item);
      }

      return builder;
    }

    /// <summary>
    /// A separator follows every item, then the trailing one is removed when the collection is not
    /// empty: 1, 2, 3 with ',' gives "1,2,3," and then "1,2,3". The collection is enumerated a
    /// second time for that check.
    /// </summary>
    public static System.Text.StringBuilder AppendCollection<T>(this System.Text.StringBuilder builder, System.Collections.Generic.IEnumerable<T> collection, System.Char separator)
    {
      foreach (T item in collection)
      {
        builder.Append(item).Append(separator);
      }

      if (collection.GetEnumerator().MoveNext())
          builder.RemoveLast();

      return builder;
    }

    public static System.Text.StringBuilder RemoveLast(this System.Text.StringBuilder builder)
    {
      // An empty builder is left as it is.
      if (builder.Length > 0)
        builder.Remove(builder.Length - 1, 1);
      return builder;
    }

    public static System.Text.StringBuilder AppendMany<T>(this System.Text.StringBuilder builder, System.Char separator, params T[] items)
    {
        // The separator goes only between items; an empty array appends nothing.
        if (items.Length > 0)
        {
            builder.Append(items[0]);
            if (items.Length > 1)
            {
                for (int i = 1; i < items.Length; i++)
                {
                    builder.Append(separator).Append(items[i]);
                }
            }
        }
      return builder;
    }

    public static System.Text.StringBuilder Clear(this System.Text.StringBuilder builder)
    {
        // Removes all characters while keeping the same builder object.
        return builder.Remove(0, builder.Length);
    }
}
