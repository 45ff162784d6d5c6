// Client script of the Calmenex.Web controls: $vs11/vs11 for WindowViewer and JSFactory.GetNewVS11PagerLoadScript, folder for FolderLine.
var vs11 = window.vs11 || {};
var $vs11 = vs11;

vs11.doc = {
    $get: function (id) { return document.getElementById(id); }
};

vs11.addHandler = function (node, eventName, handler) {
    if (node) node.addEventListener(eventName, handler, false);
};

// keypress is not raised for Esc, keydown is raised for both Enter and Esc
vs11.dom = { Events: { onkeypress: 'keydown' } };

vs11.UI = {};

// runs q.Page_Load once the page is loaded
vs11.UI.PageLoader = function (q) {
    if (document.readyState === 'complete') q.Page_Load();
    else window.addEventListener('load', function () { q.Page_Load(); }, false);
};

// a window on the page: args IsModal, TopNode, FromHear, MoveNode, CloseNode, ViewStateHidden
vs11.UI.Layer = function (args) {
    var style = args.TopNode.getAttribute('style') || '';
    this.IsModal = args.IsModal;
    this.LeftCenter = style.indexOf('leftcenter') != -1;
    this.TopCenter = style.indexOf('topcenter') != -1;
    this.Nodes = { TopNode: args.TopNode, MoveNode: args.MoveNode, CloseNode: args.CloseNode, ViewStateHidden: args.ViewStateHidden };
    this.Bind = {};
};

vs11.UI.Layer.prototype = {
    BindMoveHandler: function (node) {
        var me = this, top = this.Nodes.TopNode;
        vs11.addHandler(node, 'mousedown', function (e) {
            var dx = e.clientX - top.offsetLeft, dy = e.clientY - top.offsetTop;
            var move = function (ev) { me.MoveTo(ev.clientX - dx, ev.clientY - dy); ev.preventDefault(); };
            var up = function () {
                document.removeEventListener('mousemove', move, false);
                document.removeEventListener('mouseup', up, false);
            };
            document.addEventListener('mousemove', move, false);
            document.addEventListener('mouseup', up, false);
            e.preventDefault();
        });
    },
    BindCloseButton: function (node) {
        var me = this;
        vs11.addHandler(node, 'click', function () { me.Close(); });
    },
    BindViewState: function (hidden) {
        this.Nodes.ViewStateHidden = hidden;
    },
    LoadViewState: function () {
        if (this.GetState() == '0') this.Close();
        else this.Show();
    },
    GetState: function () {
        var hidden = this.Nodes.ViewStateHidden;
        return hidden ? hidden.value.split('|')[0] : '';
    },
    SetState: function (state) {
        var hidden = this.Nodes.ViewStateHidden;
        if (!hidden) return;
        var states = hidden.value.split('|');
        states[0] = state;
        hidden.value = states.join('|');
    },
    MoveTo: function (left, top) {
        this.Nodes.TopNode.style.left = left + 'px';
        this.Nodes.TopNode.style.top = top + 'px';
    },
    Show: function () {
        var node = this.Nodes.TopNode, move = this.Nodes.MoveNode;
        var left = move ? parseInt(move.style.left, 10) : NaN, top = move ? parseInt(move.style.top, 10) : NaN;
        if (this.LeftCenter || isNaN(left))
            left = window.pageXOffset + (document.documentElement.clientWidth - node.offsetWidth) / 2;
        if (this.TopCenter || isNaN(top))
            top = window.pageYOffset + (document.documentElement.clientHeight - node.offsetHeight) / 2;
        this.ShowAt(Math.max(left, 0), Math.max(top, 0));
    },
    ShowAt: function (left, top) {
        var node = this.Nodes.TopNode;
        if (this.IsModal && !this.Mask) {
            this.Mask = document.createElement('div');
            this.Mask.style.cssText = 'position:fixed; left:0; top:0; width:100%; height:100%; background:#000; opacity:0.3; z-index:9998;';
            document.body.appendChild(this.Mask);
        }
        node.style.zIndex = 9999;
        this.MoveTo(left, top);
        node.style.visibility = 'visible';
        this.SetState('8');
    },
    Close: function () {
        this.Nodes.TopNode.style.visibility = 'hidden';
        if (this.Mask) {
            this.Mask.parentNode.removeChild(this.Mask);
            this.Mask = null;
        }
        this.SetState('0');
    }
};

// FolderLine: the button shows or hides its target, its state kept in the hidden field inside the button
var folder = {
    chg: function (button, target) {
        if (!target) return;
        var open = button.className.indexOf('folderJian') == -1;
        target.style.display = open ? '' : 'none';
        button.className = open ? button.className.replace('folderJia', 'folderJian') : button.className.replace('folderJian', 'folderJia');
        button.title = open ? '\u6536\u7f29' : '\u5c55\u5f00';
        var state = button.getElementsByTagName('input')[0];
        if (state) state.value = open ? '1' : '0';
    },
    hidden: function (target) {
        if (target) target.style.display = 'none';
    }
};
