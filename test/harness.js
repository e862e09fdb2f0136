// Starts a site through example/run on free local ports, stops it with all it started, and
// opens pages in Debian's Chromium.
const { spawn } = require("node:child_process");
const net = require("node:net");
const path = require("node:path");
const { chromium } = require("playwright-core");

function freePort()
{
	return new Promise((resolve) =>
	{
		const server = net.createServer().listen(0, "127.0.0.1", () =>
		{
			const port = server.address().port;
			server.close(() => resolve(port));
		});
	});
}

// site: the folder to serve, the example when not given.
async function startSite(site)
{
	const port = await freePort();
	const env = { ...process.env, PORT: port, FCGI_PORT: await freePort() };
	const child = spawn(path.join(__dirname, "..", "example", "run"), site ? [site] : [], { env, detached: true, stdio: ["ignore", "ignore", "inherit"] });
	const exited = new Promise((resolve) => child.on("exit", resolve));
	const url = `http://127.0.0.1:${port}/`;
	async function stop()
	{
		try
		{
			process.kill(-child.pid, "SIGTERM");
		}
		catch {}
		await exited;
	}
	// The first request compiles the page. nginx answers 502 until the Mono server listens; a
	// page's own error is left to the tests.
	const deadline = Date.now() + 120000;
	for (;;)
	{
		if (child.exitCode != null || Date.now() > deadline)
		{
			await stop();
			throw new Error("the site did not start: " + (site || "example"));
		}
		const response = await fetch(url, { signal: AbortSignal.timeout(60000) }).catch(() => null);
		if (response && response.status < 502)
			break;
		await new Promise((resolve) => setTimeout(resolve, 1000));
	}
	return { url, stop };
}

function launchChromium()
{
	return chromium.launch({ executablePath: "/usr/bin/chromium", args: ["--no-sandbox", "--disable-gpu", "--disable-quic", "--no-first-run", "--disable-background-networking", "--disable-component-update", "--disable-sync"] });
}

module.exports = { startSite, launchChromium };
