// The Google enable pages' form (ASP SecureSettings/GoogleEnable): posted as an Ajax request with the form's
// anti-forgery token; on success the page goes back to the secure settings (its Cancel link), else the answer's
// errors are shown under the form.
document.addEventListener('submit', function (e) {
    var form = e.target;
    e.preventDefault();
    fetch(form.action, { method: 'POST', body: new URLSearchParams(new FormData(form)), credentials: 'same-origin', headers: { 'X-Requested-With': 'XMLHttpRequest' } })
        .then(function (response) { return response.json(); })
        .then(function (result) {
            if (result.success) { location = form.querySelector('.form-buttons a').href; return; }
            var message = form.querySelector('.result') || form.appendChild(document.createElement('div'));
            message.className = 'result';
            message.textContent = ((result.validateResult || {}).Errors || []).map(function (error) { return error.Message; }).join(' ') || 'Not enabled.';
        });
});
