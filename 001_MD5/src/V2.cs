/*
 * A pair of coordinates, X and Y; the grid uses it for (column id, cell id).
 */
public class V2<T>
{
    public V2(T x, T y)
    {
        X = x;
        Y = y;
    }

    public T X { get; private set; }
    public T Y { get; private set; }
}
