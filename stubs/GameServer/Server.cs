// Stand-in for the game's backend server: an HTTP server on 127.0.0.1 that keeps players, their
// awards, club and duel records and posted events in memory and answers the game's REST calls
// from what was sent to it. A PUT may come as a POST with "_method": "PUT" in its JSON body.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace GameServer
{
	public class Server
	{
		readonly Dictionary<string, JsonObject> players = new Dictionary<string, JsonObject>();
		readonly Dictionary<string, JsonArray> awards = new Dictionary<string, JsonArray>();
		readonly Dictionary<string, JsonObject> clubs = new Dictionary<string, JsonObject>();
		readonly Dictionary<string, List<JsonObject>> duels = new Dictionary<string, List<JsonObject>>();
		readonly List<JsonNode> events = new List<JsonNode>();
		readonly Random random = new Random();
		HttpListener listener;

		// The port setting SOLITAIRE_SERVER_PORT, 5080 when unset.
		public static int ConfiguredPort()
		{
			int port;
			return int.TryParse(Environment.GetEnvironmentVariable("SOLITAIRE_SERVER_PORT"), out port) ? port : 5080;
		}

		public void Start(int port)
		{
			listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Task.Run(Serve);
		}

		public void Stop()
		{
			listener.Close();
		}

		// One request at a time, so the state needs no lock.
		async Task Serve()
		{
			while (true)
			{
				HttpListenerContext context;
				try { context = await listener.GetContextAsync(); }
				catch (Exception) { return; }
				HttpListenerRequest request = context.Request;
				JsonObject reply;
				try
				{
					string text = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
					JsonObject body = text.Trim().Length == 0 ? new JsonObject() : JsonNode.Parse(text).AsObject();
					string method = (string)body["_method"] ?? request.HttpMethod;
					body.Remove("_method");
					string[] path = request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
					reply = Answer(method.ToUpperInvariant(), path, request.QueryString["user_id"], body);
					context.Response.StatusCode = reply == null ? 404 : 200;
				}
				catch (Exception e)
				{
					reply = Fail(e.Message);
					context.Response.StatusCode = 400;
				}
				byte[] bytes = Encoding.UTF8.GetBytes((reply ?? Fail("no such request")).ToJsonString());
				context.Response.ContentType = "application/json";
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		}

		JsonObject Answer(string method, string[] path, string userId, JsonObject body)
		{
			if (path.Length < 2 || path[0] != "api") return null;
			string id = path.Length > 2 ? path[2] : null;
			switch (path[1] + " " + method + " " + path.Length)
			{
				case "players POST 2": return Sync(body);
				case "players POST 3": return id == "import" ? Import(body) : null;
				case "players POST 4": return path[3] == "awards" ? AddAward(id, body) : null;
				case "players POST 6": return path[3] == "awards" && path[5] == "cash_out" ? CashOut(id, path[4]) : null;
				case "clubs PUT 3": return PutClub(id, body);
				case "clubs GET 3": return GetClub(id);
				case "duels GET 3": return GetDuel(id, userId);
				case "duels PUT 3": return PutDuel(id, body);
				case "events POST 2":
					events.Add(body);
					return new JsonObject { ["success"] = true, ["received"] = events.Count };
			}
			return null;
		}

		// The sent player is merged into the stored one; a player without an id gets a new id, support id and link code.
		JsonObject Sync(JsonObject body)
		{
			string id = ((string)body["id"] ?? string.Empty).Trim();
			if (id.Length == 0) id = (players.Count + 1).ToString();
			JsonObject player;
			if (!players.TryGetValue(id, out player))
			{
				string support = random.Next(1000, 10000) + "-" + random.Next(1000, 10000) + "-" + random.Next(1000, 10000);
				player = new JsonObject { ["support"] = support, ["link_code"] = random.Next(100000, 1000000).ToString() };
				players[id] = player;
			}
			foreach (KeyValuePair<string, JsonNode> field in body)
				player[field.Key] = field.Value == null ? null : field.Value.DeepClone();
			player["id"] = id;
			return PlayerReply(id);
		}

		JsonObject Import(JsonObject body)
		{
			foreach (KeyValuePair<string, JsonObject> player in players)
			{
				if ((string)player.Value["support"] == (string)body["support_id"] && (string)player.Value["link_code"] == (string)body["link_code"])
					return PlayerReply(player.Key);
			}
			return Fail("unknown support id or link code");
		}

		JsonObject PlayerReply(string id)
		{
			return new JsonObject { ["success"] = true, ["player"] = players[id].DeepClone(), ["awards"] = AwardsOf(id).DeepClone() };
		}

		JsonArray AwardsOf(string id)
		{
			JsonArray list;
			if (!awards.TryGetValue(id, out list)) awards[id] = list = new JsonArray();
			return list;
		}

		// An award stays listed in the player's sync replies until it is cashed out.
		JsonObject AddAward(string id, JsonObject award)
		{
			if (!players.ContainsKey(id)) return Fail("unknown player");
			AwardsOf(id).Add(award);
			return new JsonObject { ["success"] = true, ["awards"] = AwardsOf(id).DeepClone() };
		}

		JsonObject CashOut(string id, string awardId)
		{
			JsonArray list = AwardsOf(id);
			JsonNode award = list.FirstOrDefault(a => (string)a["id"] == awardId);
			if (award == null) return Fail("no such award");
			list.Remove(award);
			return new JsonObject { ["success"] = true, ["award"] = award };
		}

		// The game's club milestones (ClubManager): the thresholds and, at the same index, their rewards.
		static readonly int[] MilestoneThresholds = { 500, 1000, 2000, 5000, 10000, 20000, 50000, 100000, 200000, 500000, 1000000, 2000000 };
		static readonly int[] MilestoneRewards = { 15, 25, 50, 75, 125, 250, 750, 1250, 2500, 7500, 12500, 25000 };

		// A club record per id: the sent name and avatar, and the sum of the sent contributions as its score;
		// the reply ranks it today, with the sender as its one member and no kudos. Its current_bonus is the sum of the
		// rewards of the milestones its stored score has reached; the rank, previous-day and MVP bonuses stay 0, as no
		// days are kept here.
		JsonObject PutClub(string id, JsonObject body)
		{
			JsonObject club;
			if (!clubs.TryGetValue(id, out club)) clubs[id] = club = new JsonObject { ["score"] = 0L };
			if (body["name"] != null) club["name"] = body["name"].DeepClone();
			if (body["avatar"] != null) club["avatar"] = body["avatar"].DeepClone();
			if (body["contribution"] != null) club["score"] = (long)club["score"] + (long)body["contribution"];
			JsonObject reply = (JsonObject)club.DeepClone();
			reply["success"] = true;
			reply["leaderboard_rank"] = Ranked().IndexOf(club) + 1;
			reply["ranked_on"] = DateTime.UtcNow.ToString("yyyy-MM-dd");
			foreach (string bonus in new[] { "rank_bonus", "previous_bonus" }) reply[bonus] = 0;
			reply["current_bonus"] = MilestoneThresholds.Select((threshold, i) => (long)club["score"] >= threshold ? MilestoneRewards[i] : 0).Sum();
			reply["members"] = new JsonArray(new JsonObject { ["me"] = true, ["name"] = reply["name"]?.DeepClone(), ["avatar"] = reply["avatar"]?.DeepClone(), ["vip"] = 0, ["contribution"] = reply["score"].DeepClone(), ["mvp_bonus"] = 0 });
			reply["commendables"] = new JsonArray();
			reply["commendations"] = new JsonArray();
			return reply;
		}

		// The club's rank, the clubs from 50 places above it to 50 below, and the top 10.
		JsonObject GetClub(string id)
		{
			JsonObject club;
			if (!clubs.TryGetValue(id, out club)) return Fail("unknown club");
			List<JsonObject> ranked = Ranked();
			int rank = ranked.IndexOf(club) + 1;
			return new JsonObject
			{
				["success"] = true,
				["leaderboard_rank"] = rank,
				["leaderboard"] = Stats(ranked.Skip(Math.Max(rank - 51, 0)).Take(101)),
				["leaderboard_top"] = Stats(ranked.Take(10))
			};
		}

		List<JsonObject> Ranked()
		{
			return clubs.Values.OrderByDescending(c => (long)c["score"]).ToList();
		}

		static JsonArray Stats(IEnumerable<JsonObject> clubList)
		{
			return new JsonArray(clubList.Select(c => (JsonNode)new JsonObject { ["name"] = (string)c["name"] ?? string.Empty, ["score"] = (long)c["score"] }).ToArray());
		}

		// The latest result sent by another player at this bet, named by that player's club record.
		JsonObject GetDuel(string bet, string userId)
		{
			List<JsonObject> results;
			JsonObject result = duels.TryGetValue(bet, out results) ? results.LastOrDefault(r => (string)r["user_id"] != userId) : null;
			if (result == null) return Fail("no opponent at this bet");
			string dueler = (string)result["user_id"];
			JsonObject club;
			if (clubs.TryGetValue(dueler, out club) && club["name"] != null) dueler = (string)club["name"];
			return new JsonObject { ["success"] = true, ["dueler"] = dueler, ["dueler_score"] = result["score"].DeepClone(), ["dueler_game_time"] = result["game_time"].DeepClone() };
		}

		// One result per player and bet: a new one replaces the player's last.
		JsonObject PutDuel(string bet, JsonObject body)
		{
			List<JsonObject> results;
			if (!duels.TryGetValue(bet, out results)) duels[bet] = results = new List<JsonObject>();
			results.RemoveAll(r => (string)r["user_id"] == (string)body["user_id"]);
			results.Add(body);
			return new JsonObject { ["success"] = true };
		}

		static JsonObject Fail(string error)
		{
			return new JsonObject { ["success"] = false, ["error"] = error };
		}
	}
}
