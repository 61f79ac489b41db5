"""Stand-in for the app's config, log and resource servers, on 127.0.0.1:8765 (or the port given):
answers GET and POST with the file under stubs/www that the path names, ignoring the query string,
and prints each request with what it posted."""
import http.server, os, sys, urllib.parse

ROOT = os.path.join(os.path.dirname(os.path.abspath(__file__)), "www")


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode()
        if self.headers.get("Content-Type", "").startswith("application/x-www-form-urlencoded"):
            body = urllib.parse.parse_qs(body)
        print(self.command, self.path, body, flush=True)
        path = os.path.join(ROOT, urllib.parse.urlsplit(self.path).path.lstrip("/"))
        data = b""
        if os.path.isfile(path):
            with open(path, "rb") as f:
                data = f.read()
        # A posted log form is taken with an empty answer.
        self.send_response(200 if data or self.command == "POST" else 404)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    do_POST = do_GET

    def log_message(self, *args):
        pass


port = int(sys.argv[1]) if len(sys.argv) > 1 else 8765
http.server.ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
