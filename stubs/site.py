# Stand-in for the classifieds site: a category's list pages and the users' records, from site.json.
import json, os, sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs

DATA = json.load(open(os.path.join(os.path.dirname(os.path.abspath(__file__)), 'site.json')))


class Site(BaseHTTPRequestHandler):
    def do_GET(self):
        path, _, query = self.path.partition('?')
        ids = DATA['categories'].get(path.strip('/'))
        users = [u for u in DATA['users'] if path == '/api/users/%d' % u['id']]
        body = json.dumps({'data': users[0]}) if users else None
        if ids:
            page = int(parse_qs(query).get('page', ['1'])[0])
            body = ''.join('<a href="/api/users/%d">%d</a> ' % (i, i) for i in ids[page * 2 - 2:page * 2])
            if page * 2 < len(ids):
                body += '<a rel="next" href="?page=%d">next</a>' % (page + 1)
        self.send_response(404 if body is None else 200)
        self.end_headers()
        self.wfile.write((body or '').encode())


HTTPServer(('127.0.0.1', int(sys.argv[1])), Site).serve_forever()
