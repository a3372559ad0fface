/*
 * Checks that pdata turns a six-column player row into position, item text and identity fields,
 * and that a negative x coordinate marks the player unavailable. Each test builds its row through
 * the row helper.
 */
using System.Data;
using DayZMonitor;
using Xunit;

public class PdataTests
{
    // 検索結果と同じ列順: 0 id, 1 unique id, 2 name, 3 worldspace, 4 inventory, 5 backpack
    static DataRow row(string worldspace, string inventory)
    {
        DataTable table = new DataTable();
        foreach (string column in new[] { "id", "unique_id", "name", "worldspace", "inventory", "backpack" })
            table.Columns.Add(column);
        // Values are added in column order, so reordering the column array would shift every
        // field.
        return table.Rows.Add("7", "1001", "Alice", worldspace, inventory, "[\"Pack\",[\"ItemMap\",1]]");
    }

    [Fact]
    public void RowBecomesPlayer()
    {
        pdata p = new pdata(row("[90,[5000,1000,0.5]]", "[[\"M4A1\",\"ItemMap\"],[\"ItemBandage\"]]"));
        Assert.True(p.available);
        // Both coordinates come out scaled by 0.72: 5000 becomes 3600 and 1000 becomes 720.
        Assert.Equal(3600, p.posX, 6);
        Assert.Equal(720, p.posY, 6);
        Assert.Equal("M4A1\r\nItemMap", p.equipment);
        Assert.Equal("ItemBandage", p.inventory);
        // Quotes are dropped and each comma becomes a CRLF break, while brackets stay.
        Assert.Equal("[Pack\r\n[ItemMap\r\n1]]", p.backpack);
        Assert.Equal(7, p.id);
        Assert.Equal("Alice", p.name);
    }

    [Fact]
    public void BadWorldspaceOrInventory()
    {
        // A negative x leaves all three item strings null rather than empty.
        pdata skipped = new pdata(row("[90,[-5000,1000,0.5]]", "[[\"M4A1\"],[\"ItemBandage\"]]"));
        Assert.False(skipped.available);
        Assert.Null(skipped.equipment);
        Assert.Null(skipped.inventory);
        Assert.Null(skipped.backpack);

        // An empty inventory array keeps the player available, with empty equipment and inventory.
        pdata empty = new pdata(row("[90,[5000,1000,0.5]]", "[]"));
        Assert.True(empty.available);
        Assert.Equal("", empty.equipment);
        Assert.Equal("", empty.inventory);
    }
}
