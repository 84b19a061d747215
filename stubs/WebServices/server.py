# Stand-in for the joystick game's two web services, for local runs and tests only:
# the SDK data service (/api/getSdkData.php) and the motion-ID service (/pen/*.php).
# Listens on 127.0.0.1 only; routes by path (the Host header is ignored), plain http.
# Data: sdkdata.json (SDK data per device model and gadget type) and motionids.json (seed
# records of the motion IDs, kept in memory while it runs). Nothing leaves the machine: the
# "forgotten ID" mail is only printed to stdout.
# Usage: python3 server.py [--port N]   (N=0 picks a free port; prints "listening 127.0.0.1:PORT")
import json
import os
import sys
import time
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlsplit, parse_qs

HERE = os.path.dirname(os.path.abspath(__file__))

with open(os.path.join(HERE, "sdkdata.json")) as f:
	SDKDATA = {model.lower(): data for model, data in json.load(f).items()}
with open(os.path.join(HERE, "motionids.json")) as f:
	IDS = json.load(f)	# serial -> {"email": str, "devices": [{"udid", "type", "update"}]}


def now():
	return time.strftime("%Y-%m-%d %H:%M:%S")


def device_list(rec):
	return [{"SEQ": str(i + 1), "UDID": d["udid"], "UPDATE": d["update"], "TYPE": d["type"]}
			for i, d in enumerate(rec["devices"])]


def check_n_exist(q):
	return {"result": "exist" if q("serial") in IDS else "noexist"}


def check_n_register(q):
	rec = IDS.get(q("serial"))
	if rec is None:
		return {"result": "noexist"}
	udid = q("udid")
	for d in rec["devices"]:
		if d["udid"] == udid:
			d["type"], d["update"] = q("type"), now()
			return {"result": "ok"}
	if len(rec["devices"]) >= 3:
		return {"result": "maxNumOfDevices", "0": device_list(rec)}
	rec["devices"].append({"udid": udid, "type": q("type"), "update": now()})
	return {"result": "ok"}


def register_email(q):
	rec = IDS.get(q("serial"))
	if rec is None:
		return {"result": "noexist"}
	rec["email"] = q("email")
	return {"result": "ok"}


def foget_serial(q):
	email = q("email").lower()
	serials = [s for s, rec in IDS.items() if email and rec.get("email", "").lower() == email]
	if not serials:
		return {"result": "fail"}
	print("mail to %s: your motion ID %s" % (q("email"), ", ".join(serials)), flush=True)
	return {"result": "ok"}


def delete_device(q):
	rec = IDS.get(q("serial"))
	if rec is None:
		return {"result": "noexist"}
	num = q("num")
	if not num.isdigit() or not 1 <= int(num) <= len(rec["devices"]):
		return {"result": "fail"}
	del rec["devices"][int(num) - 1]
	return {"result": "ok"}


def check_udid(q):
	udid = q("udid")
	found = udid and any(d["udid"] == udid for rec in IDS.values() for d in rec["devices"])
	return {"result": "ok" if found else "fail"}


PEN = {
	"/pen/check_n_exist.php": check_n_exist,
	"/pen/check_n_register.php": check_n_register,
	"/pen/register_email.php": register_email,
	"/pen/foget_serial.php": foget_serial,
	"/pen/delete_device.php": delete_device,
	"/pen/check_udid.php": check_udid,
}


class Handler(BaseHTTPRequestHandler):
	def do_GET(self):
		url = urlsplit(self.path)
		params = parse_qs(url.query)
		q = lambda name: params.get(name, [""])[0]
		if url.path in PEN:
			self.answer(200, json.dumps(PEN[url.path](q)))
		elif url.path == "/api/getSdkData.php":
			self.sdk_data(q)
		else:
			self.answer(404, "not found: %s" % url.path, "text/plain")

	def sdk_data(self, q):
		model = SDKDATA.get(q("platform_name").lower())
		if model is None:
			self.answer(404, "unsupported device: %s" % q("platform_name"), "text/plain")
			return
		data = model.get(q("gadget_id")) or model.get("default")
		if data is None:
			self.answer(404, "no data for gadget %s" % q("gadget_id"), "text/plain")
			return
		self.answer(200, json.dumps({"message": data}))

	def answer(self, status, body, ctype="application/json"):
		body = body.encode("utf-8")
		self.send_response(status)
		self.send_header("Content-Type", ctype + "; charset=utf-8")
		self.send_header("Content-Length", str(len(body)))
		self.end_headers()
		self.wfile.write(body)

	def log_message(self, fmt, *args):
		pass	# quiet: tests read stdout and may not drain stderr


def main():
	port = 8765
	if "--port" in sys.argv:
		port = int(sys.argv[sys.argv.index("--port") + 1])
	# One request at a time, in the order the connections arrive (a delete before the
	# register that follows it, as Manager_Motion sends them).
	server = HTTPServer(("127.0.0.1", port), Handler)
	print("listening 127.0.0.1:%d" % server.server_address[1], flush=True)
	try:
		server.serve_forever()
	except KeyboardInterrupt:
		pass


if __name__ == "__main__":
	main()
