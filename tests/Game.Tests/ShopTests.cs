using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using MMO;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Shop: the catalogue reply (SM_SHOP_ALLINFOS, whose table part comes zlib-compressed) as the
    /// client decodes it and StoreData builds the shop lists from it.
    /// </summary>
    public class ShopTests : ItemDataTest
    {
        [Fact]
        public void CatalogueKeepsItemsOnSaleNowByCategoryAndDropsStoreOnlyPopularItemsWhenInAppExists()
        {
            TableTestData.StartWorld();
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();

            var tables = new List<byte> { 7, 3 };
            tables.AddRange(BitConverter.GetBytes((ushort)3));
            tables.AddRange(ShopRow(501, 2, now - 3600, now + 3600, "Potion"));
            tables.AddRange(ShopRow(502, 2, now - 7200, now - 3600, "Old Potion"));
            tables.AddRange(ShopRow(503, 4, now - 3600, now + 3600, "Gem"));
            tables.AddRange(BitConverter.GetBytes((ushort)0));
            tables.AddRange(BitConverter.GetBytes((ushort)0));
            tables.AddRange(BitConverter.GetBytes((ushort)0));
            tables.AddRange(BitConverter.GetBytes((ushort)2));
            tables.AddRange(PopularRow(1, 5, 501));
            tables.AddRange(PopularRow(2, 1, 503));

            var body = new List<byte>();
            body.AddRange(BitConverter.GetBytes(42u));
            body.Add(1);
            body.Add(1);
            for (int list = 0; list < 4; list++)
                body.AddRange(BitConverter.GetBytes((ushort)0));
            body.AddRange(ZLib(tables.ToArray()));

            var catalogue = Assert.IsType<Receive_Shop_All_Infos>(MMO.Packet_Encoder.GetPackets(MmoPacketTests.Frame(WorldMap_SM_Protocol.SM_SHOP_ALLINFOS, body.ToArray())));
            StoreData.Init(catalogue);

            Assert.Equal(42, StoreData.version);
            Assert.Equal(new[] { 501 }, StoreData.dic_store_item[2].ConvertAll(i => i.id));
            Assert.Equal("Potion", StoreData.dic_store_item[2][0].title);
            Assert.Equal(new[] { 503 }, StoreData.dic_store_item[4].ConvertAll(i => i.id));
            Assert.Equal(new uint[] { 2 }, StoreData.lst_popular_item.ConvertAll(p => p.m_nId));
        }

        static byte[] ZLib(byte[] plain)
        {
            var packed = new MemoryStream();
            using (var zlib = new ZLibStream(packed, CompressionLevel.Optimal, true))
                zlib.Write(plain, 0, plain.Length);
            return packed.ToArray();
        }

        // A string of the shop tables: a 2-byte count of UTF-16 characters, then the characters.
        static byte[] Text(string text)
        {
            var bytes = new List<byte>(BitConverter.GetBytes((ushort)text.Length));
            bytes.AddRange(Encoding.Unicode.GetBytes(text));
            return bytes.ToArray();
        }

        // CSPACKET_SHOP_TBL_SHOP: id, category, order, sale start and end (Unix seconds), then the
        // goods numbers (zero here) and seven strings.
        static byte[] ShopRow(uint id, ushort category, long start, long end, string name)
        {
            var row = new List<byte>();
            row.AddRange(BitConverter.GetBytes(id));
            row.AddRange(BitConverter.GetBytes(category));
            row.AddRange(BitConverter.GetBytes((ushort)1));
            row.AddRange(BitConverter.GetBytes((ulong)start));
            row.AddRange(BitConverter.GetBytes((ulong)end));
            row.AddRange(new byte[2 + 2 + 4 + 4 + 4 + 4 + 2 + 2 + 4 + 2 + 4 + 4 + 2 * 6 + 1 + 2 + 2]);
            row.AddRange(Text(name));
            for (int i = 0; i < 6; i++)
                row.AddRange(Text(string.Empty));
            return row.ToArray();
        }

        static byte[] PopularRow(uint id, ushort goodsGetType, uint goodsId)
        {
            var row = new List<byte>();
            row.AddRange(BitConverter.GetBytes(id));
            row.AddRange(BitConverter.GetBytes(goodsGetType));
            row.AddRange(BitConverter.GetBytes(goodsId));
            row.AddRange(Text("icon"));
            return row.ToArray();
        }
    }
}
