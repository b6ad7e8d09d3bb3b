// Stand-in for the game's server (outside code): answers the game's *.php requests (form fields in, JSON out) on
// http://127.0.0.1:<port>/ from a plain in-memory state (accounts with their user data and bag), and serves the
// files it holds (banner images). Every reply carries the server's clock as now_time. Start: Server.Main or
// new Server().Start(port).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace GameServer
{
    public class Account
    {
        public string Key;
        public string Password;
        public JsonObject UserData;
        public JsonObject Bag;
        public List<string> Links = new List<string>();
    }

    public class Server
    {
        HttpListener listener;
        readonly object sync = new object();

        public int Port { get; private set; }
        public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }
        public readonly List<Account> Accounts = new List<Account>();
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        public readonly Dictionary<string, Func<Dictionary<string, string>, JsonObject>> Apis = new Dictionary<string, Func<Dictionary<string, string>, JsonObject>>();
        public Func<DateTime> Clock = () => DateTime.UtcNow;

        public static void Main(string[] args)
        {
            Server server = new Server();
            server.Start(args.Length > 0 ? int.Parse(args[0]) : 8080);
            Console.WriteLine("[GameServer] listening on " + server.Url);
            Thread.Sleep(Timeout.Infinite);
        }

        public Server()
        {
            Apis["game_user/user_login.php"] = Login;
            Apis["gamedata/register_user.php"] = Register;
            Apis["game_user/user_check_id.php"] = UserCheck;
            Apis["gamedata/setting_access_terms.php"] = AccessTermsApi;
            Apis["game_user/user_drop_immediate.php"] = Drop;
            Apis["game_user/user_platform_link.php"] = Link;
            Apis["game_shop/item_sell_shop.php"] = SellItem;
            Apis["game_shop/item_buy_shop.php"] = BuyItem;
            Files["banner/summon_1.png"] = Png(64, 20);
            Files["banner/summon_2.png"] = Png(64, 20);
            Apis["game_payment/payment_start.php"] = PaymentStart;
            Apis["game_payment/payment_complete.php"] = Apis["game_payment/payment_banner_package_complete.php"] = PaymentComplete;
        }

        public void Start(int port)
        {
            Port = port;
            listener = new HttpListener();
            listener.Prefixes.Add(Url);
            listener.Start();
            Task.Run(Listen);
        }

        public void Stop()
        {
            listener.Close();
        }

        async Task Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath.TrimStart('/');
            byte[] body = null;
            Func<Dictionary<string, string>, JsonObject> api;
            if (Apis.TryGetValue(path, out api))
            {
                string text = new StreamReader(context.Request.InputStream).ReadToEnd();
                var query = HttpUtility.ParseQueryString(text);
                Dictionary<string, string> form = query.AllKeys.Where(k => k != null).ToDictionary(k => k, k => query[k]);
                JsonObject reply;
                try { lock (sync) reply = api(form); }
                catch (Exception e) { reply = Error("server_error"); Console.WriteLine("[GameServer] " + path + " " + e); }
                reply["now_time"] = (Clock() - DateTime.UnixEpoch).TotalSeconds;
                string json = reply.ToJsonString(new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
                body = Encoding.UTF8.GetBytes(json);
                context.Response.ContentType = "application/json";
                Console.WriteLine("[GameServer] " + path + " " + text + " -> " + json);
            }
            else if (Files.TryGetValue(path, out body))
                Console.WriteLine("[GameServer] GET " + path);
            else
                context.Response.StatusCode = 404;
            if (body != null)
                context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        public Account Find(string key)
        {
            return Accounts.FirstOrDefault(a => a.Key == key || a.Links.Contains(key));
        }

        static string Field(Dictionary<string, string> form, string key)
        {
            string value;
            return form.TryGetValue(key, out value) ? value : string.Empty;
        }

        static JsonObject Error(string error)
        {
            return new JsonObject { ["error"] = error };
        }

        // A new account: the starting state of a player.
        Account Create(string key, string password)
        {
            int no = Accounts.Count + 1;
            Account account = new Account { Key = key, Password = password };
            account.UserData = new JsonObject
            {
                ["user_no"] = no, ["nick_name"] = "Player" + no, ["unique_code"] = "UC" + no.ToString("D8"),
                ["level"] = 1, ["exp"] = 0, ["need_exp"] = 100, ["gold"] = 1000, ["cash"] = 0, ["garnet"] = 100, ["stamina"] = 30,
                ["gate_no"] = 1, ["scenario_no"] = -1, ["scenario_step"] = 1, ["mascot_no"] = 3,
                ["premium_end_date"] = "2000-01-01 00:00:00", ["package_buy"] = new JsonObject(),
                ["summon_banner"] = new JsonArray(Files.Keys.Where(f => f.StartsWith("banner/summon_")).Select((f, i) =>
                    (JsonNode)new JsonObject { ["b_n"] = i + 1, ["b_url"] = Url + f }).ToArray()),
            };
            account.Bag = new JsonObject
            {
                ["equips"] = new JsonArray(
                    new JsonObject { ["tag"] = 1, ["no"] = 2001, ["upgrade"] = 0, ["main_option"] = 1, ["options"] = new JsonArray(new JsonArray("Attack", "+10")) },
                    new JsonObject { ["tag"] = 2, ["no"] = 2002, ["upgrade"] = 0, ["main_option"] = 1, ["options"] = new JsonArray(new JsonArray("Defense", "+5")) },
                    new JsonObject { ["tag"] = 3, ["no"] = 2003, ["upgrade"] = 0, ["main_option"] = 1, ["options"] = new JsonArray(new JsonArray("Critical", "+3%")) }),
                ["materials"] = new JsonArray(new JsonObject { ["no"] = 3001, ["count"] = 5 }, new JsonObject { ["no"] = 3002, ["count"] = 3 }),
                ["mail_get"] = new JsonArray(), ["mail_etc"] = new JsonArray(),
            };
            Accounts.Add(account);
            return account;
        }

        // user_key, user_type: a key not seen before makes a new account.
        JsonObject Login(Dictionary<string, string> form)
        {
            string key = Field(form, "user_key");
            if (key.Length == 0 || Field(form, "user_type") == "0")
                return Error("error_id");
            Account account = Find(key) ?? Create(key, null);
            return new JsonObject { ["user_data"] = account.UserData.DeepClone(), ["bag"] = account.Bag.DeepClone() };
        }

        // user_key, user_type: a known key answers with its game's user_info [nick name, level], a new one without.
        JsonObject UserCheck(Dictionary<string, string> form)
        {
            string key = Field(form, "user_key");
            if (key.Length == 0)
                return Error("error_id");
            Account account = Find(key);
            JsonObject reply = new JsonObject();
            if (account != null)
                reply["user_info"] = new JsonArray(account.UserData["nick_name"].DeepClone(), account.UserData["level"].DeepClone());
            return reply;
        }

        // Settings. The terms row: update date, terms, privacy policy; sent when the client's UpdateDate is another.
        public string[] AccessTerms = { "2026-08-01 00:00:00", "Terms of service: play fair.", "Privacy policy: we keep your game data." };

        JsonObject AccessTermsApi(Dictionary<string, string> form)
        {
            if (Field(form, "UpdateDate") == AccessTerms[0])
                return new JsonObject();
            return new JsonObject { ["access_terms"] = new JsonArray(new JsonArray(AccessTerms.Select(t => (JsonNode)t).ToArray())) };
        }

        Account ByNo(Dictionary<string, string> form)
        {
            return Accounts.First(a => a.UserData["user_no"].ToString() == Field(form, "user_no"));
        }

        // user_no: the account can no longer be logged into (its number stays taken).
        JsonObject Drop(Dictionary<string, string> form)
        {
            Account account = ByNo(form);
            account.Key = null;
            account.Links.Clear();
            return new JsonObject();
        }

        // user_no, user_key, user_type: the key logs into this account from now on, unless another account has it.
        JsonObject Link(Dictionary<string, string> form)
        {
            Account account = ByNo(form), owner = Find(Field(form, "user_key"));
            if (owner != null && owner != account)
                return Error("already_link_account");
            account.Links.Add(Field(form, "user_key"));
            return new JsonObject();
        }

        // user_id, user_pw, is_super.
        JsonObject Register(Dictionary<string, string> form)
        {
            string id = Field(form, "user_id");
            if (id.Length == 0)
                return Error("error_id");
            if (Field(form, "user_pw").Length == 0)
                return Error("error_pw");
            if (Find(id) != null)
                return Error("exist_id");
            Account account = Create(id, Field(form, "user_pw"));
            return new JsonObject { ["user"] = new JsonObject { ["user_no"] = account.UserData["user_no"].DeepClone(), ["user_id"] = id } };
        }

        // The server's own sell prices by item number (equipment: its rarity x 100).
        static readonly Dictionary<int, int> SellPrices = new Dictionary<int, int> { [2001] = 300, [2002] = 100, [2003] = 400, [3001] = 50, [3002] = 120 };

        // The server's own shop prices by item number: the currency and the price of one.
        static readonly Dictionary<int, (string, int)> BuyPrices = new Dictionary<int, (string, int)> { [6002] = ("garnet", 50) };

        // item_no bought item_count times with its currency, into the mail; the reply carries the currency and the bag.
        JsonObject BuyItem(Dictionary<string, string> form)
        {
            Account account = Accounts.FirstOrDefault(a => a.UserData["user_no"].ToString() == Field(form, "user_no"));
            (string, int) price;
            int no, count;
            if (account == null || !int.TryParse(Field(form, "item_no"), out no) || !BuyPrices.TryGetValue(no, out price)
                || !int.TryParse(Field(form, "item_count"), out count) || count <= 0)
                return Error("error_item");
            int left = (int)account.UserData[price.Item1] - price.Item2 * count;
            if (left < 0)
                return Error("not_enough_" + price.Item1);
            account.UserData[price.Item1] = left;
            account.Bag["mail_get"].AsArray().Add(new JsonObject { ["no"] = no, ["count"] = count });
            return new JsonObject { ["user_data"] = new JsonObject { [price.Item1] = left }, ["bag"] = account.Bag.DeepClone() };
        }

        // item_multi_sell ({item no: amount}) sells materials, else item_no (a JSON list of equipment tags) the
        // equipment; all or nothing. The reply carries the gold and the bag.
        JsonObject SellItem(Dictionary<string, string> form)
        {
            Account account = Accounts.FirstOrDefault(a => a.UserData["user_no"].ToString() == Field(form, "user_no"));
            if (account == null)
                return Error("error_user");
            JsonObject bag = account.Bag.DeepClone().AsObject();
            JsonArray equips = bag["equips"].AsArray(), materials = bag["materials"].AsArray();
            int gold = 0;
            string multi = Field(form, "item_multi_sell");
            if (multi.Length > 0)
                foreach (var sold in JsonNode.Parse(multi).AsObject())
                {
                    JsonNode entry = materials.FirstOrDefault(m => m["no"].ToString() == sold.Key);
                    int count = int.Parse(sold.Value.ToString()), left = entry == null ? -1 : (int)entry["count"] - count;
                    if (count <= 0 || left < 0)
                        return Error("error_item");
                    gold += SellPrices[(int)entry["no"]] * count;
                    if (left > 0)
                        entry["count"] = left;
                    else
                        materials.Remove(entry);
                }
            else
                foreach (JsonNode tag in JsonNode.Parse(Field(form, "item_no")).AsArray())
                {
                    JsonNode entry = equips.FirstOrDefault(e => e["tag"].ToString() == tag.ToString());
                    if (entry == null)
                        return Error("error_item");
                    gold += SellPrices[(int)entry["no"]];
                    equips.Remove(entry);
                }
            account.Bag = bag;
            account.UserData["gold"] = (int)account.UserData["gold"] + gold;
            return new JsonObject { ["user_data"] = new JsonObject { ["gold"] = (int)account.UserData["gold"] }, ["bag"] = bag.DeepClone() };
        }

        // Payments. Only a test gives a payment service's word that a receipt is paid (Receipts: receipt -> product).
        // A paid receipt delivers the product's items into the mail once, then answers already_pay; one with no word
        // is refused, or for a carrier receipt (issued by payment_start) counts as cancelled.
        public readonly Dictionary<string, string> Receipts = new Dictionary<string, string>();
        readonly Dictionary<string, int[]> products = new Dictionary<string, int[]>
            { ["jewel100"] = new[] { 6003 }, ["KNT03"] = new[] { 6003 }, ["starter30"] = new[] { 4001, 4002 } };
        readonly Dictionary<string, string[]> issued = new Dictionary<string, string[]>(); // receipt -> user_no, start date
        readonly HashSet<string> delivered = new HashSet<string>();

        // user_no, item_no, item_type, pay_key_no, age_type (0: no limit; others: the age's monthly limit is reached);
        // a paid carrier receipt not yet delivered is held: already_pay.
        JsonObject PaymentStart(Dictionary<string, string> form)
        {
            if (Field(form, "age_type") != "0")
                return Error("age_limit");
            string held = issued.Keys.FirstOrDefault(r => issued[r][0] == Field(form, "user_no") && Receipts.ContainsKey(r) && !delivered.Contains(r));
            if (held != null)
                return new JsonObject { ["already_pay"] = 1, ["ximpay_receipt"] = held };
            string receipt = "XP" + (issued.Count + 1);
            issued[receipt] = new[] { Field(form, "user_no"), Clock().ToString("yyyy-MM-dd HH:mm:ss") };
            return new JsonObject { ["ximpay_receipt"] = receipt };
        }

        // user_no, pay_receipt: the store's (Google's purchase JSON: its purchaseToken) or the carrier's.
        JsonObject PaymentComplete(Dictionary<string, string> form)
        {
            string receipt = Field(form, "pay_receipt");
            if (receipt.StartsWith("{"))
                receipt = JsonNode.Parse(receipt)["purchaseToken"].ToString();
            string[] start;
            bool carrier = issued.TryGetValue(receipt, out start);
            JsonObject reply = new JsonObject { ["pay_start_date"] = carrier ? start[1] : Clock().ToString("yyyy-MM-dd HH:mm:ss") };
            if (delivered.Contains(receipt))
            {
                reply["error"] = "already_pay";
                reply["ximpay_status"] = -2;
            }
            else if (Receipts.ContainsKey(receipt))
            {
                Account account = Accounts.First(a => a.UserData["user_no"].ToString() == Field(form, "user_no"));
                foreach (int no in products[Receipts[receipt]])
                    account.Bag["mail_get"].AsArray().Add(new JsonObject { ["no"] = no, ["count"] = 1 });
                delivered.Add(receipt);
                reply["ximpay_status"] = -1;
                reply["bag"] = account.Bag.DeepClone();
            }
            else if (carrier)
                reply["ximpay_status"] = 1;
            else
                return Error("unknown_receipt");
            return reply;
        }

        // A plain grey RGB image.
        public static byte[] Png(int width, int height)
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(pixels, CompressionLevel.Optimal))
                for (int y = 0; y < height; y++)
                    zlib.Write(new byte[] { 0 }.Concat(Enumerable.Repeat((byte)128, width * 3)).ToArray());
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static byte[] BigEndian(int value)
        {
            return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            byte[] typed = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in typed)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            png.Write(BigEndian(data.Length));
            png.Write(typed);
            png.Write(BigEndian((int)~crc));
        }
    }
}
