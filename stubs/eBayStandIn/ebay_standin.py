#!/usr/bin/env python3
"""STAND-IN FOR TESTS, NOT eBAY. It answers on 127.0.0.1 the SOAP/HTTP calls the program's
eBayAPIManagerType sends (Trading, Shopping FindProducts, seller profiles, product and product
metadata, the picture upload, the sign-in calls) from a marketplace state loaded from a JSON file
and changed by the calls. Start: python3 ebay_standin.py --port 18080 --data FILE.json
Every service may point at the same address (any path): calls are told apart by their query,
headers and body. The sign-in web page is a plain stand-in page, not eBay's."""
import argparse, copy, json, re, threading, uuid, xml.etree.ElementTree as ET
from datetime import datetime, timezone, timedelta
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlparse, parse_qs

NS = 'urn:ebay:apis:eBLBaseComponents'
NS_CAT = 'http://www.ebay.com/marketplace/marketplacecatalog/v1/services'
NS_SP = 'http://www.ebay.com/marketplace/selling/v1/services'
# Item element names of wrapped arrays (member name -> element name of one entry), as the program's SOAP
# types declare them; a list under any other name goes on the wire as repeated elements of that name.
ITEM = {'ItemArray': 'Item', 'OrderArray': 'Order', 'TransactionArray': 'Transaction', 'BidArray': 'Bid',
        'BestOfferArray': 'BestOffer', 'FeedbackDetailArray': 'FeedbackDetail', 'DisputeArray': 'Dispute',
        'CategoryArray': 'Category', 'MappedCategoryArray': 'MappedCategory', 'OrderIDArray': 'OrderID',
        'MessageIDs': 'MessageID', 'Messages': 'Message', 'OrderTransactionArray': 'OrderTransaction', 'errorMessage': 'error',
        'paymentProfileList': 'PaymentProfile', 'returnPolicyProfileList': 'ReturnPolicyProfile',
        'shippingPolicyProfile': 'ShippingPolicyProfile', 'CustomCategories': 'CustomCategory',
        'properties': None, 'propertyName': None}
LOCK = threading.Lock()
S = {}  # the marketplace state


class Fail(Exception):
    def __init__(self, code, short, long=None):
        super().__init__(short)
        self.code, self.short, self.long = code, short, long or short


# ---- XML <-> dict -------------------------------------------------------------------------------
def local(tag):
    return tag.rsplit('}', 1)[-1]


def to_dict(el):
    attrs = {'@' + local(k): v for k, v in el.attrib.items() if 'XMLSchema-instance' not in k}
    if not len(el):
        return dict(attrs, **{'#text': el.text or ''}) if attrs else (el.text or '')
    d = attrs
    for k in el:
        n, v = local(k.tag), to_dict(k)
        d[n] = (d[n] if isinstance(d[n], list) else [d[n]]) + [v] if n in d else v
    return d


def fmt(v):
    return 'true' if v is True else 'false' if v is False else str(v)


def build(parent, name, v):
    if v is None or name.startswith('_'):
        return
    if isinstance(v, list):
        for x in v:
            build(parent, name, x)
        return
    el = ET.SubElement(parent, name)
    if isinstance(v, dict):
        for k, x in v.items():
            if k.startswith('@'):
                el.set(k[1:], fmt(x))
            elif k == '#text':
                el.text = fmt(x)
            else:
                build(el, k, x)
    else:
        el.text = fmt(v)


def A(name, entries):
    """A list member as the wire holds it: wrapped in name/ITEM[name] or repeated."""
    return {ITEM[name]: entries} if ITEM.get(name) else entries


def items(d, name):
    """The entries of a list member of a request or state dict, wrapped or not."""
    v = (d or {}).get(name)
    if isinstance(v, dict) and ITEM.get(name) in v and len(v) == 1:
        v = v[ITEM[name]]
    return [] if v in (None, '') else v if isinstance(v, list) else [v]


def text(v):
    return v.get('#text', '') if isinstance(v, dict) else ('' if v is None else v)


# ---- helpers on the state -----------------------------------------------------------------------
def now():
    return datetime.now(timezone.utc)


def iso(t=None):
    return (t or now()).strftime('%Y-%m-%dT%H:%M:%S.%f')[:-3] + 'Z'


def when(s):
    if not s:
        return None
    t = datetime.fromisoformat(str(s).replace('Z', '+00:00'))
    return t if t.tzinfo else t.replace(tzinfo=timezone.utc)


def in_range(s, lo, hi):
    t = when(s)
    return t is not None and (not lo or t >= when(lo)) and (not hi or t <= when(hi))


def new_id(kind, start):
    S['_next'][kind] = S['_next'].get(kind, start) + 1
    return str(S['_next'][kind])


def site(key):
    for sid, s in S['sites'].items():
        if str(key) in (sid, s.get('SiteCode'), s.get('GlobalID')):
            return s
    return {}


def seller_by_token(token):
    return next((s for s in S['sellers'] if token and s['Token'] == token), None)


def item(item_id, seller=None):
    it = next((i for i in S['items'] if i.get('ItemID') == item_id), None)
    if it is None or (seller and it.get('Seller', {}).get('UserID') != seller['UserID']):
        raise Fail(17, 'Item not found.', 'The item "%s" was not found or is not yours.' % item_id)
    return it


def status(it):
    return it.get('SellingStatus', {}).get('ListingStatus')


def my_items(seller):
    return [i for i in S['items'] if i.get('Seller', {}).get('UserID') == seller['UserID']]


def my_orders(seller):
    return [o for o in S['orders'] if o.get('SellerUserID') == seller['UserID']]


def order(seller, order_id=None, line_id=None):
    for o in my_orders(seller):
        for t in items(o, 'TransactionArray'):
            if o.get('OrderID') == order_id or t.get('OrderLineItemID') in (line_id, order_id):
                return o, t
    raise Fail(21916, 'Order not found.', 'The order "%s" was not found.' % (order_id or line_id))


def touch(*ds):
    for d in ds:
        d['_modified'] = iso()


def merge(dst, src):
    for k, v in src.items():
        if isinstance(v, dict) and isinstance(dst.get(k), dict):
            merge(dst[k], v)
        else:
            dst[k] = copy.deepcopy(v)


def page(entries, req, per_page=None):
    p = req.get('Pagination') or {}
    n, size = int(p.get('PageNumber') or 1), int(p.get('EntriesPerPage') or per_page or 200)
    total = len(entries)
    pages = max(1, -(-total // size))
    return entries[(n - 1) * size:n * size], n < pages, {'TotalNumberOfPages': pages, 'TotalNumberOfEntries': total}


# ---- Trading API handlers: each takes (request, seller, site) and returns the reply's fields -----
def h_official_time(r, me, st):
    return {}


def h_access_rules(r, me, st):
    used = S['_calls'].get(me['UserID'], 0)
    return {'ApiAccessRule': [{'CallName': 'ApplicationAggregate', 'CountsTowardAggregate': True,
                               'DailyHardLimit': 5000, 'DailySoftLimit': 5000, 'DailyUsage': used,
                               'HourlyHardLimit': 6000, 'HourlyUsage': used, 'RuleStatus': 'RuleOn'}]}


def h_details(r, me, st):
    d = st.get('eBayDetails', {})
    names = items(r, 'DetailName')
    # as eBay does, every detail entry carries the version and update time of the site's details
    sd = (d.get('SiteDetails') or [{}])[0]
    stamp = {'DetailVersion': sd.get('DetailVersion'), 'UpdateTime': sd.get('UpdateTime')}
    return {k: [dict(stamp, **e) for e in v] if isinstance(v, list) else dict(stamp, **v)
            for k, v in d.items() if not names or k in names}


def h_categories(r, me, st):
    cats = st.get('Categories', [])
    parents = items(r, 'CategoryParent')
    if parents:
        cats = [c for c in cats if c['CategoryID'] in parents or set(items(c, 'CategoryParentID')) & set(parents)]
    return {'CategoryVersion': st.get('CategoryVersion'), 'CategoryArray': A('CategoryArray', cats) if r.get('DetailLevel') else None,
            'MinimumReservePrice': st.get('MinimumReservePrice'), 'ReduceReserveAllowed': st.get('ReduceReserveAllowed'),
            'ReservePriceAllowed': st.get('ReservePriceAllowed'), 'UpdateTime': st.get('CategoryUpdateTime'), 'CategoryCount': len(cats)}


def h_features(r, me, st):
    f = st.get('CategoryFeatures', {})
    cats = f.get('Category', [])
    if r.get('CategoryID'):
        cats = [c for c in cats if c.get('CategoryID') == r['CategoryID']]
    return {'Category': cats, 'SiteDefaults': f.get('SiteDefaults'), 'FeatureDefinitions': f.get('FeatureDefinitions'),
            'CategoryVersion': st.get('CategoryVersion')}


def h_specifics(r, me, st):
    ids = [c.get('CategoryID') for c in items(r, 'CategorySpecific')] or items(r, 'CategoryID')
    return {'Recommendations': [x for x in st.get('CategorySpecifics', []) if x.get('CategoryID') in ids]}


def h_mappings(r, me, st):
    return {'CategoryMapping': st.get('CategoryMappings', []), 'CategoryVersion': st.get('CategoryVersion')}


def h_category2cs(r, me, st):
    cats = [c for c in st.get('Categories', []) if str(c.get('CatalogEnabled')).lower() == 'true'
            and (not r.get('CategoryID') or c['CategoryID'] == r['CategoryID'])]
    return {'MappedCategoryArray': A('MappedCategoryArray', cats), 'CategoryVersion': st.get('CategoryVersion')}


def h_suggested(r, me, st):
    words = str(r.get('Query', '')).lower().split()
    hits = [c for c in st.get('Categories', []) if str(c.get('LeafCategory')).lower() == 'true'
            and any(w in c.get('CategoryName', '').lower() for w in words)]
    found = [{'Category': c, 'PercentItemFound': 100 // len(hits)} for c in hits]
    return {'SuggestedCategoryArray': {'SuggestedCategory': found}, 'CategoryCount': len(found)}


def h_templates(r, me, st):
    t = st.get('DescriptionTemplates', {})
    return {'ThemeGroup': t.get('ThemeGroup', []), 'DescriptionTemplate': t.get('DescriptionTemplate', [])}


def h_charities(r, me, st):
    name = str(r.get('CharityName') or '').lower()
    return {'Charity': [c for c in st.get('Charities', []) if c.get('Name', '').lower().startswith(name)]}


def h_store(r, me, st):
    if not me.get('Store'):
        raise Fail(13003, 'No store.', 'The user "%s" has no store.' % me['UserID'])
    return {'Store': dict(me['Store'], CustomCategories=A('CustomCategories', items(me['Store'], 'CustomCategories')))}


def h_user(r, me, st):
    if r.get('UserID') and r['UserID'] != me['UserID']:
        user = next((u for u in S.get('users', []) if u.get('UserID') == r['UserID']), None)
        if not user:
            raise Fail(21, 'Invalid user.', 'The user "%s" was not found.' % r['UserID'])
        return {'User': user}
    # as eBay does, the seller's own record says whether they keep a store
    seller_info = {'StoreOwner': bool(me.get('Store')), 'StoreURL': (me.get('Store') or {}).get('URL')}
    return {'User': dict({'SellerInfo': seller_info}, **me.get('User', {'UserID': me['UserID']}))}


def h_preferences(r, me, st):
    return me.get('UserPreferences', {})


def h_account(r, me, st):
    entries = [e for e in me.get('AccountEntries', []) if (not r.get('ItemID') or e.get('ItemID') == r['ItemID'])
               and in_range(e.get('Date'), r.get('BeginDate'), r.get('EndDate'))]
    got, more, pr = page(entries, r, me.get('_entriesPerPage'))  # a seller's own page size lets a test page with few entries
    return {'AccountEntries': {'AccountEntry': got}, 'HasMoreEntries': more, 'PaginationResult': pr,
            'AccountSummary': me.get('AccountSummary')}


def h_get_item(r, me, st):
    return {'Item': item(r.get('ItemID'))}


def h_seller_list(r, me, st):
    its = [i for i in my_items(me) if in_range(i.get('ListingDetails', {}).get('StartTime'), r.get('StartTimeFrom'), r.get('StartTimeTo'))
           and in_range(i.get('ListingDetails', {}).get('EndTime'), r.get('EndTimeFrom'), r.get('EndTimeTo'))]
    got, more, pr = page(its, r)
    return {'ItemArray': A('ItemArray', got), 'HasMoreItems': more, 'PaginationResult': pr,
            'ItemsPerPage': len(got), 'ReturnedItemCountActual': len(got)}


def h_seller_events(r, me, st):
    its = [i for i in my_items(me) if in_range(i.get('_modified') or i.get('ListingDetails', {}).get('StartTime'),
                                               r.get('ModTimeFrom'), r.get('ModTimeTo'))]
    return {'ItemArray': A('ItemArray', its)} if its else {}


def h_my_selling(r, me, st):
    its, out = my_items(me), {}
    sold = [{'Transaction': dict(t, Item=o_item(t))} for o in my_orders(me) for t in items(o, 'TransactionArray')]
    lists = {'ActiveList': [i for i in its if status(i) == 'Active'],
             'UnsoldList': [i for i in its if status(i) == 'Completed' and not int(i['SellingStatus'].get('QuantitySold') or 0)],
             'ScheduledList': [i for i in its if status(i) == 'Scheduled'], 'DeletedFromSoldList': [], 'DeletedFromUnsoldList': []}
    for name in ('ActiveList', 'DeletedFromSoldList', 'DeletedFromUnsoldList', 'ScheduledList', 'SoldList', 'UnsoldList'):
        if name in r:
            arr = 'OrderTransactionArray' if name in ('SoldList', 'DeletedFromSoldList') else 'ItemArray'
            got, more, pr = page(sold if name == 'SoldList' else lists[name], r[name] or {})
            out[name] = {'PaginationResult': pr, arr: A(arr, got)}
    return out


def o_item(t):
    try:
        return item(t.get('Item', {}).get('ItemID'))
    except Fail:
        return t.get('Item')


def h_seller_transactions(r, me, st):
    ts = [dict(t, Item=o_item(t), ContainingOrder={k: v for k, v in o.items() if k != 'TransactionArray'}
               if str(r.get('IncludeContainingOrder')).lower() == 'true' else None)
          for o in my_orders(me) for t in items(o, 'TransactionArray')
          if in_range(t.get('_modified') or o.get('CreatedTime'), r.get('ModTimeFrom'), r.get('ModTimeTo'))]
    got, more, pr = page(ts, r)
    return {'PaginationResult': pr, 'HasMoreTransactions': more, 'TransactionArray': A('TransactionArray', got),
            'ReturnedTransactionCountActual': len(got)}


def h_orders(r, me, st):
    ids = items(r, 'OrderIDArray')
    os_ = [o for o in my_orders(me) if (o.get('OrderID') in ids if ids else
           in_range(o.get('CreatedTime'), r.get('CreateTimeFrom'), r.get('CreateTimeTo'))
           and in_range(o.get('_modified') or o.get('CreatedTime'), r.get('ModTimeFrom'), r.get('ModTimeTo')))]
    got, more, pr = page(os_, r, 100)
    return {'HasMoreOrders': more, 'PaginationResult': pr, 'OrderArray': A('OrderArray', got),
            'ReturnedOrderCountActual': len(got)}


def h_item_transactions(r, me, st):
    it = item(r.get('ItemID'), me)
    ts = [dict(t, ContainingOrder={k: v for k, v in o.items() if k != 'TransactionArray'})
          for o in my_orders(me) for t in items(o, 'TransactionArray') if t.get('Item', {}).get('ItemID') == it['ItemID']]
    return {'TransactionArray': A('TransactionArray', ts), 'Item': it, 'HasMoreTransactions': False}


def h_feedback(r, me, st):
    kind = r.get('FeedbackType') or 'FeedbackReceived'
    fb = [f for f in me.get('Feedback', []) if f.get('_type', 'FeedbackReceived') == kind]
    return {'FeedbackDetailArray': A('FeedbackDetailArray', fb), 'FeedbackDetailItemTotal': len(fb)}


def h_dispute(r, me, st):
    d = next((d for d in me.get('Disputes', []) if d.get('DisputeID') == r.get('DisputeID')), None)
    if not d:
        raise Fail(20, 'Dispute not found.', 'The dispute "%s" was not found.' % r.get('DisputeID'))
    return {'Dispute': d}


def h_user_disputes(r, me, st):
    ds = [d for d in me.get('Disputes', []) if in_range(d.get('DisputeModifiedTime'), r.get('ModTimeFrom'), r.get('ModTimeTo'))]
    got, more, pr = page(ds, r)
    return {'PaginationResult': pr, 'DisputeArray': A('DisputeArray', got),
            'DisputeFilterCount': [{'DisputeFilterType': r.get('DisputeFilterType') or 'AllInvolvedDisputes', 'TotalAvailable': len(ds)}]}


def h_bidders(r, me, st):
    it = item(r.get('ItemID'), me)
    return {'BidArray': A('BidArray', S.get('bidders', {}).get(it['ItemID'], [])), 'HighBidder': None}


def h_best_offers(r, me, st):
    offers = [(i, o) for i in ([item(r['ItemID'], me)] if r.get('ItemID') else my_items(me))
              for o in S.get('bestOffers', {}).get(i['ItemID'], [])
              if (o.get('BestOfferID') == r['BestOfferID'] if r.get('BestOfferID') else
                  r.get('BestOfferStatus') == 'All' or o.get('Status') in ('Active', 'Pending'))]
    got, more, pr = page(offers, r)
    if not r.get('ItemID'):
        # Without an ItemID the seller's offers come grouped by item, in ItemBestOffersArray.
        groups = {}
        for i, o in got:
            groups.setdefault(i['ItemID'], (i, []))[1].append(o)
        return {'ItemBestOffersArray': {'ItemBestOffers': [{'Role': 'Seller', 'BestOfferArray': A('BestOfferArray', os), 'Item': i}
                                                           for i, os in groups.values()]}, 'PaginationResult': pr}
    return {'BestOfferArray': A('BestOfferArray', [o for i, o in got]), 'PaginationResult': pr, 'Item': item(r['ItemID'])}


def h_respond_offer(r, me, st):
    it = item(r.get('ItemID'), me)
    ids, action = items(r, 'BestOfferID'), r.get('Action')
    new = {'Accept': 'Accepted', 'Decline': 'Declined', 'Counter': 'Countered'}.get(action)
    if not new:
        raise Fail(21941, 'Invalid action.', 'The best offer action "%s" is not valid.' % action)
    done = []
    for o in S.get('bestOffers', {}).get(it['ItemID'], []):
        if o.get('BestOfferID') in ids:
            o['Status'] = new
            done.append({'BestOfferID': o['BestOfferID'], 'CallStatus': 'Success'})
    if not done:
        raise Fail(21940, 'Best offer not found.', 'No best offer "%s" on item %s.' % (','.join(ids), it['ItemID']))
    return {'RespondToBestOffer': done}


def h_messages(r, me, st):
    ids = items(r, 'MessageIDs')
    ms = [m for m in me.get('Messages', []) if (m.get('MessageID') in ids if ids else
                                                in_range(m.get('ReceiveDate'), r.get('StartTime'), r.get('EndTime')))]
    got, more, pr = page(ms, r)
    return {'Messages': A('Messages', got), 'Summary': {'TotalMessageCount': len(ms),
                                         'NewMessageCount': sum(1 for m in ms if str(m.get('Read')).lower() != 'true')}}


def check_item(it, st):
    if not it.get('Title'):
        raise Fail(10019, 'Title is missing.', 'A title is required for the listing.')
    cat = it.get('PrimaryCategory', {}).get('CategoryID')
    if st and not any(c['CategoryID'] == cat and str(c.get('LeafCategory')).lower() == 'true' for c in st.get('Categories', [])):
        raise Fail(87, 'Category is not valid.', 'The category "%s" is not a leaf category of this site.' % cat)


def fees():
    return {'Fee': [{'Name': 'InsertionFee', 'Fee': {'#text': 0.0, '@currencyID': 'USD'}}]}


def listed(it, me, st, parent=None):
    t = now()
    new = dict(copy.deepcopy(it), ItemID=new_id('item', 110000000000))
    new['Seller'] = {'UserID': me['UserID']}
    new['Site'] = st.get('SiteCode', new.get('Site'))
    days = int(re.sub(r'\D', '', str(new.get('ListingDuration', ''))) or 30)
    new['ListingDetails'] = {'StartTime': iso(t), 'EndTime': iso(t + timedelta(days=days)),
                             'ViewItemURL': 'http://%s/item/%s' % (S['_host'], new['ItemID'])}
    new['SellingStatus'] = {'ListingStatus': 'Active', 'QuantitySold': 0, 'CurrentPrice': new.get('StartPrice')}
    if parent:
        new['RelistParentID'] = parent
    touch(new)
    S['items'].append(new)
    return {'ItemID': new['ItemID'], 'StartTime': new['ListingDetails']['StartTime'],
            'EndTime': new['ListingDetails']['EndTime'], 'Fees': fees()}


def h_verify_add(r, me, st):
    check_item(r.get('Item') or {}, st)
    return {'ItemID': '0', 'Fees': fees()}


def h_add(r, me, st):
    check_item(r.get('Item') or {}, st)
    return listed(r['Item'], me, st)


def h_verify_relist(r, me, st):
    old = item((r.get('Item') or {}).get('ItemID'), me)
    if status(old) == 'Active':
        raise Fail(21916750, 'Item is still active.', 'Only an ended item can be relisted.')
    return {'ItemID': '0', 'Fees': fees()}


def h_relist(r, me, st):
    h_verify_relist(r, me, st)
    old = item(r['Item']['ItemID'], me)
    it = copy.deepcopy({k: v for k, v in old.items() if not k.startswith('_')})
    merge(it, {k: v for k, v in r['Item'].items() if k != 'ItemID'})
    return listed(it, me, st, old['ItemID'])


def h_revise(r, me, st):
    it = item((r.get('Item') or {}).get('ItemID'), me)
    if status(it) != 'Active':
        raise Fail(291, 'Auction ended.', 'The item "%s" has ended and cannot be revised.' % it['ItemID'])
    merge(it, r['Item'])
    if 'StartPrice' in r['Item']:
        it['SellingStatus']['CurrentPrice'] = r['Item']['StartPrice']
    touch(it)
    return {'ItemID': it['ItemID'], 'StartTime': it['ListingDetails']['StartTime'],
            'EndTime': it['ListingDetails']['EndTime'], 'Fees': fees()}


def h_end(r, me, st):
    it = item(r.get('ItemID'), me)
    if status(it) != 'Active':
        raise Fail(1047, 'Auction already closed.', 'The item "%s" has already ended.' % it['ItemID'])
    it['SellingStatus']['ListingStatus'] = 'Completed'
    it['ListingDetails']['EndTime'] = iso()
    it['_endReason'] = r.get('EndingReason')
    touch(it)
    return {'EndTime': it['ListingDetails']['EndTime']}


def h_checkout(r, me, st):
    o, _ = order(me, r.get('OrderID'), r.get('OrderLineItemID'))
    o['CheckoutStatus'] = dict(o.get('CheckoutStatus') or {}, Status=r.get('CheckoutStatus', 'Complete'),
                               LastModifiedTime=iso(), PaymentMethod=r.get('PaymentMethodUsed'))
    if r.get('CheckoutStatus', 'Complete') == 'Complete':
        o['PaidTime'] = iso()
        o['AmountPaid'] = r.get('AmountPaid') or o.get('Total')
    touch(o)
    return {}


def h_complete_sale(r, me, st):
    o, t = order(me, r.get('OrderID'), r.get('OrderLineItemID'))
    ship = r.get('Shipment') or {}
    if str(r.get('Shipped')).lower() == 'true':
        o['ShippedTime'] = ship.get('ShippedTime') or iso()
    track = items(ship, 'ShipmentTrackingDetails')
    if track:
        for tr in ([t] if r.get('OrderLineItemID') else items(o, 'TransactionArray')):
            sd = tr.setdefault('ShippingDetails', {})
            sd['ShipmentTrackingDetails'] = items(sd, 'ShipmentTrackingDetails') + track
    if r.get('Paid') is not None:
        o['PaidTime'] = iso() if str(r['Paid']).lower() == 'true' else None
    touch(o, t)
    return {}


def h_leave_feedback(r, me, st):
    o, t = next(((o, t) for o in my_orders(me) for t in items(o, 'TransactionArray')
                 if t.get('Item', {}).get('ItemID') == r.get('ItemID') and t.get('TransactionID') == r.get('TransactionID')),
                (None, None))
    if not t:
        raise Fail(55, 'Transaction not found.', 'No transaction %s on item %s.' % (r.get('TransactionID'), r.get('ItemID')))
    if t.get('FeedbackLeft'):
        raise Fail(55, 'Feedback already left.', 'Feedback was already left for this transaction.')
    fid = new_id('feedback', 9000)
    t['FeedbackLeft'] = {'CommentText': r.get('CommentText'), 'CommentType': r.get('CommentType'), 'TargetUser': r.get('TargetUser')}
    me.setdefault('Feedback', []).append({'_type': 'FeedbackLeft', 'FeedbackID': fid, 'CommentingUser': me['UserID'],
                                          'CommentText': r.get('CommentText'), 'CommentType': r.get('CommentType'),
                                          'CommentTime': iso(), 'ItemID': r.get('ItemID'), 'Role': 'Buyer',
                                          'TransactionID': r.get('TransactionID'), 'OrderLineItemID': t.get('OrderLineItemID')})
    touch(o, t)
    return {'FeedbackID': fid}


def h_invoice(r, me, st):
    o, t = order(me, r.get('OrderID'), r.get('OrderLineItemID'))
    for tr in items(o, 'TransactionArray'):
        tr['InvoiceSentTime'] = iso()
    sd = o.setdefault('ShippingDetails', {})
    for k in ('ShippingServiceOptions', 'InternationalShippingServiceOption'):
        src = r.get(k if k == 'ShippingServiceOptions' else 'InternationalShippingServiceOptions')
        if src:
            sd[k] = src
    if r.get('PaymentMethods'):
        o['PaymentMethods'] = r['PaymentMethods']
    touch(o)
    return {}


def h_add_order(r, me, st):
    src = r.get('Order') or {}
    picked = [(o, t) for want in items(src, 'TransactionArray') for o in my_orders(me) for t in items(o, 'TransactionArray')
              if t.get('TransactionID') == want.get('TransactionID') and t.get('Item', {}).get('ItemID') == want.get('Item', {}).get('ItemID')]
    if len(picked) < 2 or len({o.get('BuyerUserID') for o, _ in picked}) > 1:
        raise Fail(21877, 'Cannot combine.', 'At least two transactions of one buyer are needed to combine an order.')
    oid = new_id('order', 500000)
    # as eBay does, the new order's subtotal is that of the purchases it combines, and its shipping is the
    # first service the seller offers in the request; the total adds that shipping to the subtotal
    cur = picked[0][1].get('TransactionPrice', {}).get('@currencyID')
    sub = sum(float(text(t.get('TransactionPrice'))) * int(t.get('QuantityPurchased', 1)) for _, t in picked)
    sd = src.get('ShippingDetails') or {}
    offered = (items(sd, 'ShippingServiceOptions') or items(sd, 'InternationalShippingServiceOption'))[:1]
    ship = {k: x.get(k) for x in offered for k in ('ShippingService', 'ShippingServiceCost')} or None
    cost = float(text((ship or {}).get('ShippingServiceCost')) or 0)
    for o, t in picked:
        o['TransactionArray'] = A('TransactionArray', [x for x in items(o, 'TransactionArray') if x is not t])
    S['orders'] = [o for o in S['orders'] if items(o, 'TransactionArray')]
    new = {'OrderID': oid, 'OrderStatus': 'Active', 'SellerUserID': me['UserID'], 'BuyerUserID': picked[0][0].get('BuyerUserID'),
           'CreatedTime': iso(), 'CreatingUserRole': src.get('CreatingUserRole'), 'PaymentMethods': src.get('PaymentMethods'),
           'ShippingDetails': src.get('ShippingDetails'), 'Total': {'#text': '%.2f' % (sub + cost), '@currencyID': cur},
           'ShippingAddress': picked[0][0].get('ShippingAddress'),
           'Subtotal': {'#text': '%.2f' % sub, '@currencyID': cur}, 'ShippingServiceSelected': ship,
           'TransactionArray': A('TransactionArray', [t for _, t in picked])}
    touch(new)
    S['orders'].append(new)
    return {'OrderID': oid, 'CreatedTime': new['CreatedTime']}


def h_add_dispute(r, me, st):
    o, t = order(me, None, r.get('OrderLineItemID'))
    # the state eBay gives a seller's new dispute: an Unpaid Item reminder with or without Pay Now, or a mutual
    # cancellation waiting for the buyer; sellers open no disputes of other reasons
    reason, why = r.get('DisputeReason'), r.get('DisputeExplanation')
    if reason == 'BuyerHasNotPaid':
        state = 'BuyerFirstResponse%sPayOption' % ('' if why in ('BuyerHasNotResponded', 'ShippingAddressNotConfirmed') else 'No')
    elif reason == 'TransactionMutuallyCanceled':
        state = 'MutualWithdrawalAgreement'
    else:
        raise Fail(10004, 'Invalid dispute reason.', 'A seller can open a dispute only for BuyerHasNotPaid or TransactionMutuallyCanceled.')
    did = new_id('dispute', 7000)
    me.setdefault('Disputes', []).append({
        'DisputeID': did, 'OtherPartyName': o.get('BuyerUserID'), 'OrderLineItemID': t.get('OrderLineItemID'),
        'TransactionID': t.get('TransactionID'), 'Item': {'ItemID': t.get('Item', {}).get('ItemID')},
        'DisputeReason': reason, 'DisputeExplanation': why, 'DisputeState': state,
        'DisputeCreatedTime': iso(), 'DisputeModifiedTime': iso()})
    touch(o, t)
    return {'DisputeID': did}


def h_session(r, me, st):
    sid = uuid.uuid4().hex
    S['_sessions'][sid] = None
    return {'SessionID': sid}


def h_fetch_token(r, me, st):
    sid = r.get('SessionID')
    if sid not in S['_sessions']:
        raise Fail(21916017, 'Session not found.', 'The session "%s" is unknown or has expired.' % sid)
    if not S['_sessions'][sid]:
        raise Fail(21916016, 'No sign-in for this session.', 'Nobody has signed in for the session "%s" yet.' % sid)
    who = S['_sessions'].pop(sid)
    return {'eBayAuthToken': who['Token'], 'HardExpirationTime': who.get('HardExpirationTime') or iso(now() + timedelta(days=540))}


TRADING = {
    'GeteBayOfficialTime': h_official_time, 'GetApiAccessRules': h_access_rules, 'GeteBayDetails': h_details,
    'GetCategories': h_categories, 'GetCategoryFeatures': h_features, 'GetCategorySpecifics': h_specifics,
    'GetCategoryMappings': h_mappings, 'GetCategory2CS': h_category2cs, 'GetSuggestedCategories': h_suggested,
    'GetDescriptionTemplates': h_templates, 'GetCharities': h_charities, 'GetStore': h_store, 'GetUser': h_user,
    'GetUserPreferences': h_preferences, 'GetAccount': h_account, 'GetItem': h_get_item, 'GetSellerList': h_seller_list,
    'GetSellerEvents': h_seller_events, 'GetMyeBaySelling': h_my_selling, 'GetSellerTransactions': h_seller_transactions,
    'GetOrders': h_orders, 'GetOrderTransactions': h_orders, 'GetItemTransactions': h_item_transactions,
    'GetFeedback': h_feedback, 'GetDispute': h_dispute, 'GetUserDisputes': h_user_disputes, 'GetAllBidders': h_bidders,
    'GetBestOffers': h_best_offers, 'RespondToBestOffer': h_respond_offer, 'GetMyMessages': h_messages,
    'VerifyAddItem': h_verify_add, 'AddItem': h_add, 'VerifyRelistItem': h_verify_relist, 'RelistItem': h_relist,
    'ReviseItem': h_revise, 'ReviseFixedPriceItem': h_revise, 'EndItem': h_end, 'ReviseCheckoutStatus': h_checkout,
    'CompleteSale': h_complete_sale, 'LeaveFeedback': h_leave_feedback, 'SendInvoice': h_invoice, 'AddOrder': h_add_order,
    'AddDispute': h_add_dispute, 'GetSessionID': h_session, 'FetchToken': h_fetch_token}
NO_TOKEN = {'GetSessionID', 'FetchToken'}


def err(f):
    return {'ErrorParameters': None, 'SeverityCode': 'Error', 'LongMessage': f.long, 'ShortMessage': f.short, 'ErrorCode': f.code}


def trading(op, req, token, site_id):
    """Reply fields for a Trading/Shopping-style call: Ack, Errors, the body, Timestamp/Version/Build."""
    try:
        me = seller_by_token(token)
        if op not in NO_TOKEN and op not in SHOPPING and not me:
            raise Fail(931, 'Auth token is invalid.', 'Validation of the authentication token in API request failed.')
        fn = TRADING.get(op) or SHOPPING.get(op)
        if not fn:
            raise Fail(2, 'Unsupported API call.', 'The API call "%s" is not supported by this stand-in.' % op)
        if me:
            S['_calls'][me['UserID']] = S['_calls'].get(me['UserID'], 0) + 1
        out = dict({'Ack': 'Success'}, **fn(req, me, site(site_id)))
    except Fail as f:
        out = {'Ack': 'Failure', 'Errors': [err(f)]}
    return dict(out, Timestamp=iso(), Version='847', Build='stand-in')


# ---- Shopping -----------------------------------------------------------------------------------
def h_find_products(r, me, st):
    ps = S.get('products', [])
    pid = r.get('ProductID')
    if r.get('CategoryID'):
        ps = [p for p in ps if p.get('_categoryId') == r['CategoryID']]
    elif pid:
        kind, val = (pid.get('@type'), text(pid)) if isinstance(pid, dict) else (None, pid)
        ps = [p for p in ps if any(text(x) == val and x.get('@type') == kind for x in items(p, 'ProductID'))]
    else:
        words = str(r.get('QueryKeywords', '')).lower().split()
        ps = [p for p in ps if all(w in p.get('Title', '').lower() for w in words)]
        doms = items(r, 'DomainName')
        if doms:
            ps = [p for p in ps if p.get('_domain') in doms]
    size, n = int(r.get('MaxEntries') or 20), int(r.get('PageNumber') or 1)
    out = {'PageNumber': n, 'ApproximatePages': max(1, -(-len(ps) // size)), 'MoreResults': n * size < len(ps),
           'TotalProducts': len(ps), 'Product': ps[(n - 1) * size:n * size]}
    if 'DomainHistogram' in str(r.get('IncludeSelector')):
        doms = sorted({p.get('_domain') for p in ps if p.get('_domain')})
        out['DomainHistogram'] = {'Domain': [{'Name': d, 'Count': sum(p.get('_domain') == d for p in ps)} for d in doms]}
    return out


SHOPPING = {'findProducts': h_find_products, 'FindProducts': h_find_products}


# ---- SOA services (product, product metadata, seller profiles) -----------------------------------
def cat_site(r, st):
    c = st.get('Compatibility', {}).get(str(r.get('categoryId')))
    if c is None:
        raise Fail(3, 'Category not found.', 'The category "%s" has no compatibility data.' % r.get('categoryId'))
    return c


def tree(nodes, names):
    return [{'propertyName': n['propertyName'], 'value': {'text': {'value': n['value']}},
             'childPropertyNameValue': tree(n.get('children', []), names)}
            for n in nodes if not names or n['propertyName'] in names]


def m_names(r, me, st):
    c = cat_site(r, st)
    return {'properties': [{'categoryId': r.get('categoryId'), 'propertyName': [
        {'propertyName': p['propertyName'], 'propertyDisplayName': p.get('propertyDisplayName', p['propertyName']),
         'propertyNameMetadata': {'displaySequence': i}} for i, p in enumerate(c.get('names', []))]}]}


def m_values(r, me, st):
    return {'propertyValuesTree': {'childPropertyNameValue': tree(cat_site(r, st).get('values', []), items(r, 'propertyName'))}}


def m_version(r, me, st):
    c = cat_site(r, st)
    return {'namesDetails': {'version': c.get('namesVersion', '1')}, 'valueDetails': {'version': c.get('valuesVersion', '1')}}


def product_out(p):
    return {'productIdentifier': {'ePID': p.get('_ePID')}, 'productDetails': [
        {'propertyName': s['Name'], 'value': {'text': {'value': v}}} for s in items(p, 'ItemSpecifics') for v in items(s, 'Value')],
        'title': p.get('Title')}


def p_find(r, me, st):
    out = []
    for q in items(r, 'productSearch'):
        words = str(q.get('keywords') or '').lower().split()
        filt = [(f.get('propertyName'), flat(f.get('value'))) for f in items(q, 'propertyFilter')]
        ps = [p for p in S.get('products', []) if (not q.get('categoryId') or p.get('_categoryId') == q['categoryId'])
              and all(w in p.get('Title', '').lower() for w in words)
              and all(any(s['Name'] == n and v in items(s, 'Value') for s in items(p, 'ItemSpecifics')) for n, v in filt)]
        out.append({'invocationId': q.get('invocationId'), 'product': [product_out(p) for p in ps],
                    'paginationOutput': {'totalEntries': len(ps), 'totalPages': 1, 'pageNumber': 1}})
    return {'productSearchResult': out}


def flat(v):
    return ''.join(flat(x) for x in v.values()) if isinstance(v, dict) else ''.join(map(flat, v)) if isinstance(v, list) else str(v or '')


def p_details(r, me, st):
    out = []
    for q in items(r, 'productDetailsRequest'):
        epid = (q.get('productIdentifier') or {}).get('ePID')
        p = next((p for p in S.get('products', []) if p.get('_ePID') == epid), None)
        if not p:
            raise Fail(4, 'Product not found.', 'The product "%s" was not found.' % epid)
        out.append(product_out(p))
    return {'product': out}


PROFILE_KINDS = {'paymentProfile': 'paymentProfileList', 'returnPolicyProfile': 'returnPolicyProfileList',
                 'shippingPolicyProfile': 'shippingPolicyProfile'}


# eBay files every policy under a category group; one given none goes to the default group ALL.
ALL_GROUP = {'categoryGroup': [{'name': 'ALL', 'default': True}]}


def profiles(me):
    ps = me.setdefault('Profiles', [])
    for p in ps:
        p.setdefault('categoryGroups', copy.deepcopy(ALL_GROUP))
    return ps


def s_get(r, me, st):
    ids = items(r, 'profileId')
    ps = [p for p in profiles(me) if not ids or str(p['profileId']) in ids]
    # as eBay does, a profile that names no category group is in the default group of all categories
    grp = {'categoryGroups': {'categoryGroup': [{'name': 'ALL', 'default': True}]}}
    out = {lst: [dict(grp, **{k: v for k, v in p.items() if k != '_kind'}) for p in ps if p['_kind'] == kind] for kind, lst in PROFILE_KINDS.items()}
    return {k: A(k, v) for k, v in out.items() if v}


def s_put(r, me, st, add):
    out = {}
    for kind in PROFILE_KINDS:
        p = r.get(kind)
        if not isinstance(p, dict):
            continue
        if add:
            if any(x['profileName'] == p.get('profileName') and x['_kind'] == kind for x in profiles(me)):
                raise Fail(20000, 'Duplicate profile name.', 'A profile named "%s" already exists.' % p.get('profileName'))
            p = dict(p, profileId=new_id('profile', 5000000), profileVersion=1, _kind=kind)
            p.setdefault('categoryGroups', copy.deepcopy(ALL_GROUP))
            profiles(me).append(p)
        else:
            old = next((x for x in profiles(me) if str(x['profileId']) == str(p.get('profileId'))), None)
            if not old:
                raise Fail(20001, 'Profile not found.', 'The profile "%s" was not found.' % p.get('profileId'))
            merge(old, p)
            old['profileVersion'] = int(old.get('profileVersion') or 0) + 1
            p = old
        out[kind] = {k: v for k, v in p.items() if k != '_kind'}
    if not out:
        raise Fail(20002, 'No profile given.', 'The request holds no profile.')
    return out


def s_remove(r, me, st):
    ps = profiles(me)
    keep = [p for p in ps if str(p['profileId']) != str(r.get('profileId'))]
    if len(keep) == len(ps):
        raise Fail(20001, 'Profile not found.', 'The profile "%s" was not found.' % r.get('profileId'))
    ps[:] = keep
    return {}


SOA = {'getProductSearchNames': m_names, 'getCompatibilitySearchNames': m_names,
       'getCompatibilitySearchValuesBulk': m_values, 'getCompatibilitySearchDataVersion': m_version,
       'findProducts': p_find, 'getProductDetails': p_details, 'getSellerProfiles': s_get,
       'addSellerProfile': lambda r, me, st: s_put(r, me, st, True),
       'setSellerProfile': lambda r, me, st: s_put(r, me, st, False), 'removeProfile': s_remove}
SOA_TOKEN = {'getSellerProfiles', 'addSellerProfile', 'setSellerProfile', 'removeProfile'}


def soa(op, req, token, site_id):
    """Reply fields for an SOA call: ack, errorMessage, version, timestamp, then the body."""
    try:
        me = seller_by_token(token)
        if op in SOA_TOKEN and not me:
            raise Fail(1100, 'Auth token is invalid.', 'Authentication failed: invalid token.')
        if op not in SOA:
            raise Fail(2000, 'Unsupported operation.', 'The operation "%s" is not supported by this stand-in.' % op)
        body = SOA[op](req, me, site(site_id))
        return dict({'ack': 'Success', 'version': '1.0.0', 'timestamp': iso()}, **body)
    except Fail as f:
        return {'ack': 'Failure', 'errorMessage': A('errorMessage', [{'errorId': f.code, 'domain': 'Marketplace', 'severity': 'Error',
                                                                       'category': 'Request', 'message': f.long}]),
                'version': '1.0.0', 'timestamp': iso()}


# ---- picture upload (EPS) ------------------------------------------------------------------------
def upload(body, ctype):
    boundary = re.search(r'boundary=("?)([^";]+)\1', ctype).group(2).encode()
    parts = {}
    for part in body.split(b'--' + boundary)[1:]:
        head, _, data = part.partition(b'\r\n\r\n')
        name = re.search(rb'name="?([^";\r\n]+)', head)
        if name:
            parts[name.group(1).decode()] = data[:-2] if data.endswith(b'\r\n') else data
    doc = to_dict(ET.fromstring(parts.get('document', b'<x/>')))
    me = seller_by_token(text((doc.get('RequesterCredentials') or {}).get('eBayAuthToken')) if isinstance(doc, dict) else None)
    if not me or not parts.get('image'):
        f = Fail(931, 'Auth token is invalid.', 'Validation of the authentication token in API request failed.') if not me else \
            Fail(10007, 'No picture.', 'The request holds no picture data.')
        out = {'Ack': 'Failure', 'Errors': err(f)}
    else:
        pid = uuid.uuid4().hex
        S['_pictures'][pid] = parts['image']
        url = 'http://%s/pictures/%s.jpg' % (S['_host'], pid)
        out = {'Ack': 'Success', 'SiteHostedPictureDetails': {
            'PictureName': pid, 'PictureSet': doc.get('PictureSet'), 'PictureFormat': 'JPG', 'FullURL': url, 'BaseURL': url}}
    out['Timestamp'] = iso()
    return 'UploadSiteHostedPicturesResponse', NS, out


# ---- HTTP ----------------------------------------------------------------------------------------
def render(name, ns, fields, soap=True):
    root = ET.Element(name, xmlns=ns)
    for k, v in fields.items():
        build(root, k, v)
    xml = ET.tostring(root, encoding='unicode')
    if soap:
        xml = ('<soapenv:Envelope xmlns:soapenv="http://schemas.xmlsoap.org/soap/envelope/"><soapenv:Body>'
               + xml + '</soapenv:Body></soapenv:Envelope>')
    return ('<?xml version="1.0" encoding="utf-8"?>' + xml).encode()


class Handler(BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'

    def send(self, code, data, ctype='text/xml; charset=utf-8'):
        self.send_response(code)
        self.send_header('Content-Type', ctype)
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_GET(self):
        u = urlparse(self.path)
        q = {k.lower(): v[0] for k, v in parse_qs(u.query).items()}
        with LOCK:
            m = re.match(r'/pictures/(\w+)', u.path)
            if m and m.group(1) in S['_pictures']:
                return self.send(200, S['_pictures'][m.group(1)], 'image/jpeg')
            if q.get('sessid') in S['_sessions']:
                who = next((s for s in S['sellers'] if s['UserID'] == q.get('user')), S['sellers'][0])
                S['_sessions'][q['sessid']] = who
                return self.send(200, ('<html><body>Stand-in sign-in (not eBay): session %s is signed in as %s. '
                                       'Close this window.</body></html>' % (q['sessid'], who['UserID'])).encode(), 'text/html')
        self.send(404, b'not found', 'text/plain')

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get('Content-Length') or 0))
        q = {k: v[0] for k, v in parse_qs(urlparse(self.path).query).items()}
        ctype = self.headers.get('Content-Type', '')
        with LOCK:
            S['_host'] = self.headers.get('Host') or S['_host']
            if ctype.startswith('multipart/'):
                return self.send(200, render(*upload(body, ctype), soap=False))
            try:
                env = ET.fromstring(body)
            except ET.ParseError as e:
                return self.send(400, ('bad XML: %s' % e).encode(), 'text/plain')
            parts = {local(c.tag): c for c in env}
            req_el = next(iter(parts['Body'])) if 'Body' in parts else env
            ns = req_el.tag[1:].split('}')[0] if req_el.tag.startswith('{') else ''
            req = to_dict(req_el) or {}
            req = req if isinstance(req, dict) else {}
            name = re.sub('Request$', '', local(req_el.tag)) + 'Response'
            op = self.headers.get('X-EBAY-SOA-OPERATION-NAME') or q.get('OPERATION-NAME')
            if op:
                token = self.headers.get('X-EBAY-SOA-SECURITY-TOKEN')
                out = soa(op.split(',')[0].strip(), req, token, self.headers.get('X-EBAY-SOA-GLOBAL-ID', q.get('GLOBAL-ID', '')).split(',')[0])
            else:
                hdr = to_dict(parts['Header']) if 'Header' in parts else {}
                creds = (hdr or {}).get('RequesterCredentials') or {}
                op = q.get('callname') or re.sub('Request$', '', local(req_el.tag))
                out = trading(op, req, text(creds.get('eBayAuthToken')) if isinstance(creds, dict) else None, q.get('siteid', '0'))
            self.send(200, render(name, ns or NS, out))

    def log_message(self, fmt_, *args):
        if S.get('_verbose'):
            super().log_message(fmt_, *args)


def load(path, host):
    with open(path, encoding='utf-8') as f:
        S.clear()
        S.update(json.load(f))
    for k in ('sellers', 'items', 'orders'):
        S.setdefault(k, [])
    S.setdefault('sites', {})
    S.update(_next={}, _calls={}, _sessions={}, _pictures={}, _host=host)
    for kind, lst, key, start in (('item', S['items'], 'ItemID', 110000000000), ('order', S['orders'], 'OrderID', 500000),
                                  ('profile', [p for s in S['sellers'] for p in s.get('Profiles', [])], 'profileId', 5000000)):
        S['_next'][kind] = max([start] + [int(x[key]) for x in lst if str(x.get(key, '')).isdigit()])


def main():
    ap = argparse.ArgumentParser(description=__doc__)
    ap.add_argument('--port', type=int, required=True)
    ap.add_argument('--data', required=True)
    ap.add_argument('--verbose', action='store_true')
    a = ap.parse_args()
    load(a.data, '127.0.0.1:%d' % a.port)
    S['_verbose'] = a.verbose
    srv = ThreadingHTTPServer(('127.0.0.1', a.port), Handler)
    print('eBay stand-in (for tests, not eBay) listening on 127.0.0.1:%d' % srv.server_address[1], flush=True)
    try:
        srv.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == '__main__':
    main()
