// Stand-in for the game's server: giving items to a player, by the item's type in m_item (gems and
// coins go to the status, cards become new cards, the rest go to the item list; gems given or taken
// are written to the money history, those taken with what they paid for), and collecting what
// changed for the "updated_*" parts of an answer.
using System.Collections.Generic;
using System.Linq;
using Product.DM;
using Product.DM.Private;

namespace GameServer
{
    /// <summary>What a grant changed: the updated_items / updated_students / ... of an answer.</summary>
    public sealed class Changes
    {
        public readonly Dictionary<int, UserItem> Items = new Dictionary<int, UserItem>();
        public readonly List<StudentCard> Students = new List<StudentCard>();
        public readonly Dictionary<int, StudentCardAlbum> StudentAlbums = new Dictionary<int, StudentCardAlbum>();
        public readonly List<YokaiCard> Yokais = new List<YokaiCard>();
        public readonly Dictionary<int, YokaiCardAlbum> YokaiAlbums = new Dictionary<int, YokaiCardAlbum>();

        public UserItem[] ItemArray => Items.Values.ToArray();
        public StudentCardAlbum[] StudentAlbumArray => StudentAlbums.Values.ToArray();
        public YokaiCardAlbum[] YokaiAlbumArray => YokaiAlbums.Values.ToArray();
    }

    public static class Inventory
    {
        /// <summary>How many of the item the player holds.</summary>
        public static int Held(Account a, MasterData master, int itemMId)
        {
            var item = master.Item(itemMId);
            switch (item == null ? 0 : (ItemType)item.Int("item_type"))
            {
                case ItemType.Money: return a.Money;
                case ItemType.Coin: return a.Coin;
                case ItemType.StudentCard: return a.Students.Count(c => c.StudentCardMId == item.IntOrNull("target_value"));
                case ItemType.YokaiCard: return a.Yokais.Count(c => c.YokaiCardMId == item.IntOrNull("target_value"));
                default: return a.Items.TryGetValue(itemMId, out var u) ? u.Amount : 0;
            }
        }

        /// <summary>Whether <paramref name="amount"/> more fits under the item's amount_limit (and, for cards, the card limit).</summary>
        public static bool CanGive(Account a, MasterData master, int itemMId, int amount)
        {
            var item = master.Item(itemMId);
            if (item == null) { return false; }
            var type = (ItemType)item.Int("item_type");
            if (type == ItemType.StudentCard)
            {
                return a.Students.Count + amount <= CardLimit(master, a.StudentCardLimitByCount);
            }
            if (type == ItemType.YokaiCard)
            {
                return a.Yokais.Count + amount <= CardLimit(master, a.YokaiCardLimitByCount);
            }
            var limit = item.IntOrNull("amount_limit");
            return limit == null || (long)Held(a, master, itemMId) + amount <= limit.Value;
        }

        public static int CardLimit(MasterData master, int limitByCount)
        {
            return master.IntParam("DEFAULT_CARD_LIMIT", 100) + limitByCount * master.IntParam("ADD_CARD_LIMIT", 10);
        }

        /// <summary>Gives the item; returns false (and gives nothing) when it would pass its limit.</summary>
        public static bool Give(World world, Account a, int itemMId, int amount, Changes changes)
        {
            var master = world.Master;
            if (!CanGive(a, master, itemMId, amount)) { return false; }
            var item = master.Item(itemMId);
            switch ((ItemType)item.Int("item_type"))
            {
                case ItemType.Money:
                    a.FreeMoney += amount;
                    // The client names a gain by its kind of gems only: no reason is kept.
                    a.MoneyHistories.Add(new UserMoneyHistory(amount, 0, 0, 0, 0, 0, world.Now));
                    break;
                case ItemType.Coin:
                    a.Coin += amount;
                    break;
                case ItemType.StudentCard:
                    for (var i = 0; i < amount; i++) { AddStudent(world, a, item.Int("target_value"), changes); }
                    break;
                case ItemType.YokaiCard:
                    for (var i = 0; i < amount; i++) { AddYokai(world, a, item.Int("target_value"), changes); }
                    break;
                default:
                    if (!a.Items.TryGetValue(itemMId, out var held))
                    {
                        held = new UserItem(itemMId, 0, world.Now);
                        a.Items[itemMId] = held;
                    }
                    held.Amount += amount;
                    changes?.Items.TryAdd(itemMId, held);
                    break;
            }
            return true;
        }

        /// <summary>Takes the item; returns false (and takes nothing) when the player holds too few.
        /// Gems are spent free ones first, and written to the money history with <paramref name="reason"/> and its ids.</summary>
        public static bool Take(World world, Account a, int itemMId, int amount, Changes changes,
            MoneyHistoryReason reason = 0, long reasonId = 0, long reasonSubId = 0)
        {
            var master = world.Master;
            if (amount < 0 || Held(a, master, itemMId) < amount) { return false; }
            switch ((ItemType)master.Item(itemMId).Int("item_type"))
            {
                case ItemType.Money:
                    var rest = amount;
                    var free = System.Math.Min(a.FreeMoney, rest); a.FreeMoney -= free; rest -= free;
                    var google = System.Math.Min(a.GoogleMoney, rest); a.GoogleMoney -= google; rest -= google;
                    a.AppleMoney -= rest;
                    a.MoneyHistories.Add(new UserMoneyHistory(-free, -rest, -google, reason, reasonId, reasonSubId, world.Now));
                    break;
                case ItemType.Coin:
                    a.Coin -= amount;
                    break;
                case ItemType.StudentCard:
                case ItemType.YokaiCard:
                    return false;
                default:
                    var held = a.Items[itemMId];
                    held.Amount -= amount;
                    changes?.Items.TryAdd(itemMId, held);
                    if (held.Amount == 0) { a.Items.Remove(itemMId); }
                    break;
            }
            return true;
        }

        public static StudentCard AddStudent(World world, Account a, int studentCardMId, Changes changes)
        {
            var card = new StudentCard(world.NewCardId(), studentCardMId, 0, 0, 1, 1, 1, world.Now);
            a.Students.Add(card);
            changes?.Students.Add(card);
            if (!a.StudentAlbums.TryGetValue(studentCardMId, out var album))
            {
                album = new StudentCardAlbum(studentCardMId, 0);
                a.StudentAlbums[studentCardMId] = album;
            }
            changes?.StudentAlbums.TryAdd(studentCardMId, album);
            return card;
        }

        public static YokaiCard AddYokai(World world, Account a, int yokaiCardMId, Changes changes)
        {
            var card = new YokaiCard(world.NewCardId(), yokaiCardMId, 0, 0, 1, world.Now);
            a.Yokais.Add(card);
            changes?.Yokais.Add(card);
            if (!a.YokaiAlbums.TryGetValue(yokaiCardMId, out var album))
            {
                album = new YokaiCardAlbum(yokaiCardMId);
                a.YokaiAlbums[yokaiCardMId] = album;
            }
            changes?.YokaiAlbums.TryAdd(yokaiCardMId, album);
            return card;
        }
    }
}
