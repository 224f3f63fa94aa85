// Client script of DrameTec.ColorPicker: opens the palette at its set position and hands the
// picked color to the hidden input, the button, the target and, with AutoPostBack, the server.
var DrameTecColorPicker = {
    init: function (id, targetId, verticalPosition, horizontalPosition, postBack) {
        var input = document.getElementById(id + '_value');
        var button = document.getElementById(id + '_button');
        var palette = document.getElementById(id + '_palette');
        button.onclick = function () {
            if (palette.style.display != 'none') {
                palette.style.display = 'none';
                return;
            }
            palette.style.display = 'block';
            var top = button.offsetTop, left = button.offsetLeft;
            if (verticalPosition == 'top') top -= palette.offsetHeight;
            else if (verticalPosition == 'middle') top += (button.offsetHeight - palette.offsetHeight) / 2;
            else top += button.offsetHeight;
            if (horizontalPosition == 'center') left += (button.offsetWidth - palette.offsetWidth) / 2;
            else if (horizontalPosition == 'right') left += button.offsetWidth - palette.offsetWidth;
            palette.style.top = top + 'px';
            palette.style.left = left + 'px';
        };
        palette.onclick = function (e) {
            var color = e.target.getAttribute('data-color');
            if (!color) return;
            input.value = color;
            button.style.backgroundColor = color;
            var target = targetId ? document.getElementById(targetId) : null;
            if (target && target.tagName == 'INPUT') target.value = color;
            else if (target) target.style.backgroundColor = color;
            palette.style.display = 'none';
            if (postBack) postBack();
        };
    }
};
