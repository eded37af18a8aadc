/*
 * Computes the pixel geometry of a grid of equal cells. Each public method first passes the
 * request through Normalize, which clamps counts and scales pixel sizes, and then works only on
 * that normalized copy. Compute places the cells row by row below a header and returns the total
 * size. ColumnsToWidth reports the width for a column count, and WidthToColumns inverts that
 * formula to fit columns into a given width.
 */
namespace Shared.UiLayout;

public static class UiGridLayoutEngine
{
    public static UiGridLayoutResult Compute(UiGridLayoutRequest request)
    {
        request = Normalize(request);

        var visibleSlots = Math.Max(1, request.VisibleSlots);
        // This is ceiling division. With the defaults, 60 slots over 6 columns gives (60+5)/6 = 10
        // rows, and 61 slots would give 11.
        var rows = Math.Max(1, (visibleSlots + request.Columns - 1) / request.Columns);
        var width = ColumnsToWidthNormalized(request);
        // Spacing sits only between rows, so one trailing spacing is subtracted. With the
        // defaults: 35 + 10*(32+1) - 1 + 28 = 392.
        var height = request.HeaderHeight + (rows * (request.CellHeight + request.Spacing)) - request.Spacing + request.FooterHeight;

        var cells = new List<UiGridCellLayout>(visibleSlots);
        for (var index = 0; index < visibleSlots; index++)
        {
            // Cells fill row-major. With 6 columns, index 7 lands at row 1, column 1, which is x =
            // 9 + 37 = 46 and y = 35 + 33 = 68.
            var column = index % request.Columns;
            var row = index / request.Columns;
            cells.Add(new UiGridCellLayout(
                index,
                request.PaddingLeft + (column * (request.CellWidth + request.Spacing)),
                request.HeaderHeight + (row * (request.CellHeight + request.Spacing)),
                request.CellWidth,
                request.CellHeight));
        }

        return new UiGridLayoutResult(request.Columns, rows, width, height, cells);
    }

    public static int ColumnsToWidth(UiGridLayoutRequest request)
    {
        request = Normalize(request);
        return ColumnsToWidthNormalized(request);
    }

    public static int WidthToColumns(int width, UiGridLayoutRequest request)
    {
        request = Normalize(request);
        // Adding back one spacing makes each column cost CellWidth+Spacing. With the defaults, a
        // width of 239 gives (239-18+1)/37 = 6 columns before the clamp.
        var raw = (width - request.PaddingLeft - request.PaddingRight + request.Spacing) / Math.Max(1, request.CellWidth + request.Spacing);
        return Math.Clamp(raw, request.MinColumns, request.MaxColumns);
    }

    private static UiGridLayoutRequest Normalize(UiGridLayoutRequest request)
    {
        request ??= new UiGridLayoutRequest();
        // NaN and infinity fall back to 1. Any other scale is held between 0.5 and 2.
        var scale = float.IsFinite(request.Scale) ? Math.Clamp(request.Scale, 0.5f, 2.0f) : 1.0f;

        var normalized = new UiGridLayoutRequest
        {
            VisibleSlots = Math.Clamp(request.VisibleSlots, 1, 256),
            MinColumns = Math.Clamp(request.MinColumns, 1, 64),
            MaxColumns = Math.Clamp(request.MaxColumns, Math.Clamp(request.MinColumns, 1, 64), 64),
            Columns = request.Columns,
            CellWidth = Scale(request.CellWidth, scale, 8, 192),
            CellHeight = Scale(request.CellHeight, scale, 8, 192),
            Spacing = Scale(request.Spacing, scale, 0, 64),
            PaddingLeft = Scale(request.PaddingLeft, scale, 0, 256),
            PaddingRight = Scale(request.PaddingRight, scale, 0, 256),
            HeaderHeight = Scale(request.HeaderHeight, scale, 0, 256),
            FooterHeight = Scale(request.FooterHeight, scale, 0, 256),
            Scale = scale
        };
        // Columns is clamped only after both bounds are settled. The default 6 stays 6 in the
        // range 3..15, while 20 would become 15.
        normalized.Columns = Math.Clamp(request.Columns, normalized.MinColumns, normalized.MaxColumns);
        return normalized;
    }

    private static int ColumnsToWidthNormalized(UiGridLayoutRequest request)
    {
        return request.PaddingLeft + (request.Columns * (request.CellWidth + request.Spacing)) - request.Spacing + request.PaddingRight;
    }

    private static int Scale(int value, float scale, int min, int max)
    {
        // Rounds before clamping. For example, 36 at scale 1.5 gives 54, and 200 at scale 1 stops
        // at 192.
        return Math.Clamp((int)MathF.Round(value * scale), min, max);
    }
}
