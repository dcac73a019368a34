// Stand-in server: the main API http://{ServerIP}:8089/{ServerName}/api/... answered from the data folder, for the spaces it holds.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace StandInServer
{
    public class MainApi
    {
        private readonly Store store;

        public MainApi(Store store)
        {
            this.store = store;
        }

        /// <summary>The error shape that LoginIdentify reads: {Message, StatusCode}.</summary>
        public static Reply Error(int status, string message)
        {
            return Reply.Json(new JsonObject { ["Message"] = message, ["StatusCode"] = status }, status);
        }

        public Reply Route(Req req)
        {
            string[] p = req.Parts.Skip(2).Select(s => s.ToLowerInvariant()).ToArray();
            string route = string.Join("/", p);
            lock (store.Lock)
            {
                // Only the spaces that the server holds (the wincc_path of its registers) answer.
                if (!store.Table("registers").Any(r => string.Equals(Store.Str(r["wincc_path"]), req.Parts[0], StringComparison.OrdinalIgnoreCase)))
                {
                    return Error(404, "No space " + req.Parts[0] + " on this server.");
                }
                switch (req.Method + " " + route)
                {
                    case "GET users/authenticateuserformobilecc":
                        return SignIn(req.Q("name"), req.Q("password"));
                    case "GET product/getproductlist":
                        return Products(null);
                    case "GET designlibrary/getdesigncatelog":
                        return Reply.Json(store.Table("designcatelog"));
                    case "GET designlibrary/getdesignlist":
                        return Reply.Json(store.Table("designlist"));
                    case "GET ccdesignmobile/getdesignmobile":
                        return Reply.Json(store.Table("design_mobile"));
                    case "POST ccdesignmobile/postcc_design_mobile":
                        return PostDesign(req);
                    case "DELETE ccdesignmobile/deletecc_design_mobile":
                        return DeleteDesign(req.Q("id"));
                    case "POST orderfromforks/postpendingorderbyks":
                        return PostOrder(req, "KS");
                    case "POST orderfromforks/postpendingorderbyscan":
                        return PostOrder(req, "Scan");
                    case "GET orderfromforks/getorderstatus":
                        return OrderItems(req.Q("ids"), "status");
                    case "GET orderfromforks/getordergroupimage":
                        return OrderItems(req.Q("ids"), "group_image");
                }
                if (req.Method == "GET" && p.Length == 3 && p[0] == "product" && p[1] == "byagent")
                {
                    return Products(p[2]);
                }
                if (req.Method == "GET" && p.Length == 6 && p[0] == "consumer" && p[1] == "script" && p[3] == "money" && p[4] == "by")
                {
                    return AgentPrice(p[2], p[5]);
                }
            }
            return Error(404, "No HTTP resource was found that matches the request URI '" + req.Path + "'.");
        }

        /// <summary>The stored user as AuthenticateUser, passwords left out; no licence days are granted.</summary>
        private Reply SignIn(string name, string password)
        {
            JsonNode user = Hosts.FindUser(store, name, password);
            if (user == null)
            {
                return Error(401, "用户名或密码错误");
            }
            var answer = user.DeepClone().AsObject();
            answer.Remove("password");
            answer.Remove("domains");
            if (answer["User"] is JsonObject inner)
            {
                inner.Remove("password");
            }
            answer["soft_days"] = 0;
            return Reply.Json(answer);
        }

        /// <summary>ProductInfoData: every product, or those of one agent (a product with no agency_ids is everyone's).</summary>
        private Reply Products(string agencyId)
        {
            var list = new JsonArray();
            foreach (JsonNode product in store.Table("products"))
            {
                var agencies = product["agency_ids"] as JsonArray;
                if (agencyId == null || agencies == null || agencies.Count == 0 || agencies.Any(a => Store.Str(a) == agencyId))
                {
                    list.Add(product.DeepClone());
                }
            }
            return Reply.Json(new JsonObject { ["ProductInfoList"] = list });
        }

        /// <summary>cc_design_mobile: an id of 0 or less makes a new record, another id replaces that record.</summary>
        private Reply PostDesign(Req req)
        {
            var design = JsonNode.Parse(req.Text) as JsonObject;
            if (design == null || string.IsNullOrEmpty(Store.Str(design["design_name"])))
            {
                return Error(400, "design_name is required");
            }
            JsonArray rows = store.Table("design_mobile");
            int id = Store.Int(design["id"]);
            if (id > 0)
            {
                JsonNode old = rows.FirstOrDefault(r => Store.Int(r["id"]) == id);
                if (old == null)
                {
                    return Error(404, "cc_design_mobile " + id + " not found");
                }
                rows.Remove(old);
            }
            else
            {
                design["id"] = Store.NextId(rows, "id");
            }
            rows.Add(design);
            store.Save("design_mobile", rows);
            return Reply.Json(design.DeepClone());
        }

        private Reply DeleteDesign(string idText)
        {
            int id;
            int.TryParse(idText, out id);
            JsonArray rows = store.Table("design_mobile");
            JsonNode row = rows.FirstOrDefault(r => Store.Int(r["id"]) == id);
            if (row == null)
            {
                return Error(404, "cc_design_mobile " + idText + " not found");
            }
            rows.Remove(row);
            store.Save("design_mobile", rows);
            return Reply.Json(row);
        }

        private static JsonObject RtnJson(JsonArray orderItems, JsonArray mainItems, string info)
        {
            return new JsonObject { ["custorderGuid"] = orderItems, ["custGuid"] = mainItems, ["rtnInfo"] = info };
        }

        private static JsonObject Item(string key, string value)
        {
            return new JsonObject { ["key"] = key, ["value"] = value };
        }

        /// <summary>
        /// Stores a CustomerOrderMapper as a main order with one child order a design; answers RtnJson:
        /// custGuid {order guid: main order id}, custorderGuid {design guid: child order id}.
        /// </summary>
        private Reply PostOrder(Req req, string kind)
        {
            var mapper = JsonNode.Parse(req.Text) as JsonObject;
            var header = mapper == null ? null : mapper["CustomerOrderData"] as JsonObject;
            var designs = mapper == null ? null : mapper["CustomerDesignList"] as JsonArray;
            if (header == null || designs == null || designs.Count == 0)
            {
                return Reply.Json(RtnJson(new JsonArray(), new JsonArray(), "fail: the order has no CustomerOrderData or no design"));
            }
            JsonArray orders = store.Table("orders");
            int number = Store.NextId(orders, "number");
            string mainId = (100000 + number).ToString();
            var children = new JsonArray();
            var orderItems = new JsonArray();
            int n = 0;
            foreach (JsonNode design in designs)
            {
                string childId = mainId + "-" + (++n);
                var child = design.DeepClone().AsObject();
                child["order_id"] = childId;
                child["status"] = "待审核";
                child["group_image"] = Store.Str(design["thumb_url"]);
                children.Add(child);
                orderItems.Add(Item(Store.Str(design["guid"]), childId));
            }
            orders.Add(new JsonObject
            {
                ["number"] = number,
                ["id"] = mainId,
                ["guid"] = Store.Str(header["guid"]),
                ["kind"] = kind,
                ["received"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                ["CustomerOrderData"] = header.DeepClone(),
                ["children"] = children
            });
            store.Save("orders", orders);
            return Reply.Json(RtnJson(orderItems, new JsonArray { Item(Store.Str(header["guid"]), mainId) }, "success"));
        }

        /// <summary>RtnJson of the child orders of the main orders named in ids: {child order id: the field}.</summary>
        private Reply OrderItems(string ids, string field)
        {
            var wanted = new HashSet<string>((ids ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
            var items = new JsonArray();
            foreach (JsonNode order in store.Table("orders").Where(o => wanted.Contains(Store.Str(o["id"]))))
            {
                foreach (JsonNode child in (JsonArray)order["children"])
                {
                    string value = Store.Str(child[field]);
                    if (!string.IsNullOrEmpty(value))
                    {
                        items.Add(Item(Store.Str(child["order_id"]), value));
                    }
                }
            }
            return Reply.Json(RtnJson(items, new JsonArray(), items.Count > 0 ? "success" : "fail: nothing found for order " + ids));
        }

        /// <summary>CCAgentPriceResponse: the stored prices of one product script for one customer.</summary>
        private Reply AgentPrice(string scriptId, string customerId)
        {
            var data = new JsonArray();
            foreach (JsonNode price in store.Table("prices"))
            {
                if (Store.Str(price["script_id"]) == scriptId && Store.Str(price["customer_id"]) == customerId)
                {
                    data.Add(price.DeepClone());
                }
            }
            return Reply.Json(new JsonObject { ["code"] = "0", ["message"] = "success", ["data"] = data });
        }
    }
}
