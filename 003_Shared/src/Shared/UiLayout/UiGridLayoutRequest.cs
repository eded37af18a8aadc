/*
 * Holds the input and output of the grid layout. The request carries counts, pixel sizes and a
 * scale, with defaults for a 60-slot grid of 6 columns. The result is a read-only record of
 * columns, rows, total size and per-cell rectangles.
 */
namespace Shared.UiLayout;

public sealed class UiGridLayoutRequest
{
    public int VisibleSlots { get; set; } = 60;
    public int Columns { get; set; } = 6;
    public int MinColumns { get; set; } = 3;
    /// <summary>
    /// If this is below MinColumns, normalization raises it to MinColumns.
    /// </summary>
    public int MaxColumns { get; set; } = 15;
    public int CellWidth { get; set; } = 36;
    public int CellHeight { get; set; } = 32;
    public int Spacing { get; set; } = 1;
    public int PaddingLeft { get; set; } = 9;
    public int PaddingRight { get; set; } = 9;
    public int HeaderHeight { get; set; } = 35;
    public int FooterHeight { get; set; } = 28;
    /// <summary>
    /// This multiplies every pixel field during normalization.
    /// </summary>
    public float Scale { get; set; } = 1.0f;
}

public sealed class UiGridLayoutResult
{
    public UiGridLayoutResult(int columns, int rows, int width, int height, IReadOnlyList<UiGridCellLayout> cells)
    {
        Columns = columns;
        Rows = rows;
        Width = width;
        Height = height;
        Cells = cells;
    }

    public int Columns { get; }
    public int Rows { get; }
    public int Width { get; }
    public int Height { get; }
    public IReadOnlyList<UiGridCellLayout> Cells { get; }
}
