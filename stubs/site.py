#!/usr/bin/env python3
# Stand-in for the magazine's web site: an HTTPS proxy on 127.0.0.1 that answers every CONNECT itself with the
# certificate made for www.sportmagazine.example, and serves the feed file at /rss (404 elsewhere).
import http.server, ssl, sys

feed, cert, key, port = sys.argv[1:]
tls = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
tls.load_cert_chain(cert, key)


class Site(http.server.BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'

    def do_CONNECT(self):
        self.send_response(200)
        self.end_headers()
        self.connection = tls.wrap_socket(self.connection, server_side=True)
        self.rfile, self.wfile = self.connection.makefile('rb'), self.connection.makefile('wb', 0)

    def do_GET(self):
        if self.path != '/rss':
            return self.send_error(404)
        body = open(feed, 'rb').read()
        self.send_response(200)
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, *args):
        pass


http.server.ThreadingHTTPServer(('127.0.0.1', int(port)), Site).serve_forever()
