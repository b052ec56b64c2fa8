#!/usr/bin/env python3
"""STAND-IN FOR TESTING, NOT THE REAL SERVICE: it ALWAYS REFUSES.

Answers the operations of the program's account and licence web service (IWLWebSvc, SOAP 1.1
over HTTP as basicHttpBinding sends it) on 127.0.0.1. Every sign-in gets a LoginResponse with
StatusCode Failure and no customer; every other operation (client settings, subscriptions,
releases, saves) gets a SOAP fault. It grants nothing and makes no key.

Start: python3 wlwebsvc_standin.py --port PORT   (prints "listening on PORT" once ready)
"""
import argparse
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

ENVELOPE = ('<s:Envelope xmlns:s="http://schemas.xmlsoap.org/soap/envelope/">'
            '<s:Body>%s</s:Body></s:Envelope>')
LOGIN_REFUSED = (
    '<LoginToWLAccountResponse xmlns="http://tempuri.org/">'
    '<LoginToWLAccountResult xmlns:a="http://schemas.datacontract.org/2004/07/WLWebSvc" '
    'xmlns:i="http://www.w3.org/2001/XMLSchema-instance">'
    '<a:ErrorMessage>Sign-in refused: this is a test stand-in that refuses every account.</a:ErrorMessage>'
    '<a:StatusCode>Failure</a:StatusCode>'
    '</LoginToWLAccountResult></LoginToWLAccountResponse>')
FAULT = ('<s:Fault><faultcode>s:Client</faultcode>'
         '<faultstring xml:lang="en-US">%s refused: this is a test stand-in that refuses every request.</faultstring>'
         '</s:Fault>')


class Handler(BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'

    def do_POST(self):
        self.rfile.read(int(self.headers.get('Content-Length') or 0))
        operation = (self.headers.get('SOAPAction') or '').strip('"').rsplit('/', 1)[-1]
        if operation == 'LoginToWLAccount':
            self.reply(200, ENVELOPE % LOGIN_REFUSED)
        else:
            self.reply(500, ENVELOPE % (FAULT % escape(operation or 'Request')))

    def do_GET(self):
        self.reply(404, '')

    def reply(self, status, body):
        data = body.encode('utf-8')
        self.send_response(status)
        self.send_header('Content-Type', 'text/xml; charset=utf-8')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, fmt, *args):
        sys.stderr.write('wlwebsvc-standin: ' + fmt % args + '\n')


def main():
    parser = argparse.ArgumentParser(description='Always-refusing stand-in of the account/licence web service.')
    parser.add_argument('--port', type=int, required=True)
    port = parser.parse_args().port
    server = ThreadingHTTPServer(('127.0.0.1', port), Handler)
    print('listening on %d' % port, flush=True)
    server.serve_forever()


if __name__ == '__main__':
    main()
