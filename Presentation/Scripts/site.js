// Opens the _Create, _Edit and _Delete partials in a panel, posts their forms, reloads the page
// when the answer is a JSON success and shows the returned form again otherwise; fills the
// criterion, group and factor pickers from the autocomplete actions.
(function () {
    var panel = document.getElementById('panel');

    function show(html) {
        panel.innerHTML = html + '<p><a href="#" data-close>Close</a></p>';
        panel.hidden = false;
        panel.scrollIntoView();
    }

    function answer(response) {
        var type = response.headers.get('Content-Type') || '';
        if (type.indexOf('json') >= 0) {
            return response.json().then(function (result) {
                if (result.success || result.Success) {
                    location.reload();
                } else {
                    show('<p>The change was not saved.</p>');
                }
            });
        }
        return response.text().then(show);
    }

    document.addEventListener('click', function (event) {
        var link = event.target.closest('[data-panel]');
        if (link) {
            event.preventDefault();
            fetch(link.getAttribute('data-panel'), { credentials: 'same-origin' }).then(answer);
        } else if (event.target.closest('[data-close]')) {
            event.preventDefault();
            panel.hidden = true;
        }
    });

    document.addEventListener('submit', function (event) {
        var form = event.target;
        if (!panel.contains(form)) {
            return;
        }
        event.preventDefault();
        fetch(form.action, { method: 'POST', body: new FormData(form), credentials: 'same-origin' }).then(answer);
    });

    document.addEventListener('input', function (event) {
        var input = event.target;
        var url = input.getAttribute('data-autocomplete');
        if (!url) {
            return;
        }
        var list = input.nextElementSibling;
        if (!list || !list.classList.contains('picker-list')) {
            list = document.createElement('div');
            list.className = 'picker-list';
            input.parentNode.insertBefore(list, input.nextSibling);
        }
        fetch(url + '?term=' + encodeURIComponent(input.value), { credentials: 'same-origin' })
            .then(function (response) { return response.json(); })
            .then(function (items) {
                list.innerHTML = '';
                items.forEach(function (item) {
                    var button = document.createElement('button');
                    button.type = 'button';
                    button.textContent = item.label;
                    button.addEventListener('click', function () {
                        input.value = item.label;
                        input.form.elements[input.getAttribute('data-target')].value = item[input.getAttribute('data-key')];
                        list.innerHTML = '';
                    });
                    list.appendChild(button);
                });
            });
    });
})();
