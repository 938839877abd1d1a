#!/usr/bin/python3
# Stand-in for the NetAgent update server (http://updates.example/netagent/... and its FTP site),
# which can't be had here. It serves one folder over HTTP and FTP on 127.0.0.1. The HTTP side also
# answers proxy-style requests (GET http://updates.example/netagent/...) by the URL's path, so the
# program's fixed update address reaches it when the proxy setting points at this server.
# Run it with Debian's /usr/bin/python3 (python3-pyftpdlib).
import argparse, functools, os, threading, urllib.parse
from http.server import SimpleHTTPRequestHandler, ThreadingHTTPServer
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer


class HttpHandler(SimpleHTTPRequestHandler):
	def translate_path(self, path):
		return super().translate_path(urllib.parse.urlsplit(path).path)


class FtpHandler(FTPHandler):
	def ftp_SIZE(self, path):
		# Mono sends SIZE before TYPE I: answer it in either transfer type.
		mode, self._current_type = self._current_type, 'i'
		try:
			return FTPHandler.ftp_SIZE(self, path)
		finally:
			self._current_type = mode


def main():
	parser = argparse.ArgumentParser()
	parser.add_argument('folder', nargs='?', default=os.path.join(os.path.dirname(os.path.abspath(__file__)), 'updates'))
	parser.add_argument('--http-port', type=int, default=8080)
	parser.add_argument('--ftp-port', type=int, default=2121)
	parser.add_argument('--user', default='netagent')
	parser.add_argument('--password', default='netagent')
	args = parser.parse_args()

	http = ThreadingHTTPServer(('127.0.0.1', args.http_port), functools.partial(HttpHandler, directory=args.folder))
	threading.Thread(target=http.serve_forever, daemon=True).start()

	authorizer = DummyAuthorizer()
	authorizer.add_user(args.user, args.password, args.folder, perm='elr')
	FtpHandler.authorizer = authorizer
	FTPServer(('127.0.0.1', args.ftp_port), FtpHandler).serve_forever()


if __name__ == '__main__':
	main()
